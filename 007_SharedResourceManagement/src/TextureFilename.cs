/*
 * Wraps a texture name so a property grid edits it with TextureFilenameUIEditor. While
 * CheckWithTextureManager is on and a TexturesManager exists, it only accepts names that manager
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
    [Editor(typeof(TextureFilenameUIEditor), typeof(UITypeEditor))]
    public class TextureFilename
    {
        static TextureFilename()
        {
            // Checking is on by default; turning it off lets any name be stored, for example
            // before textures are loaded.
            CheckWithTextureManager = true;
        }

        public static bool CheckWithTextureManager { get; set; }

        private string filename = "";

        public string Filename
        {
            get { return filename; }
            set { SetFilename(value); }
        }

        public TextureFilename()
        {
        }

        public TextureFilename(string filename)
        {
            SetFilename(filename);
        }

        public void SetFilename(string file)
        {
            // A rejected name is logged and the old value kept; under this check null is rejected
            // too, because TextureAvailable returns false for it.
            if (CheckWithTextureManager && TexturesManager.Instance != null)
            {
                if (TexturesManager.Instance.TextureAvailable(file) || file == "")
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

        public static implicit operator string(TextureFilename f)
        {
            return f.filename;
        }

        public static implicit operator TextureFilename(string f)
        {
            return new TextureFilename(f);
        }
    }
}
