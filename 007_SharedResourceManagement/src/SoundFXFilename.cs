/*
 * Wraps a sound effect name so a property grid edits it with SoundFXFilenameUIEditor. While
 * CheckWithSoundFXManager is on and a SoundFXManager exists, it only accepts names that manager
 * has loaded, or the empty string. Implicit conversions let it stand in for a plain string in both
 * directions.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Shared.ResourceManagement.Editor;
using Shared.Utils;


namespace Shared.ResourceManagement
{
    [Editor(typeof(SoundFXFilenameUIEditor), typeof(UITypeEditor))]
    public class SoundFXFilename
    {
        static SoundFXFilename()
        {
            // Checking is on by default; turning it off lets any name be stored, for example
            // before the sounds are loaded.
            CheckWithSoundFXManager = true;
        }

        public static bool CheckWithSoundFXManager { get; set; }

        private string filename = "";

        public string Filename
        {
            get { return filename; }
            set { SetFilename(value); }
        }

        public SoundFXFilename()
        {
        }

        public SoundFXFilename(string filename)
        {
            SetFilename(filename);
        }

        public void SetFilename(string file)
        {
            // A rejected name is logged and the old value kept; under this check null is rejected
            // too, because SoundAvailable returns false for it.
            if (CheckWithSoundFXManager && SoundFXManager.Instance != null)
            {
                if (SoundFXManager.Instance.SoundAvailable(file) || file == "")
                    filename = file;
                else
                    Log.WriteLine("Trying to set an invalid texture name: " + file);
            }
            else
                filename = file;
        }

        public override String ToString()
        {
            return Filename;
        }

        public static implicit operator string(SoundFXFilename f)
        {
            return f.filename;
        }

        public static implicit operator SoundFXFilename(string f)
        {
            return new SoundFXFilename(f);
        }
    }
}
