/*
 * Process-wide registry of XNA sound effects keyed by content path without extension. Create sets
 * up the single instance around a ContentManager. LoadSounds then walks a directory tree, loads
 * each .wav file through that ContentManager and files it under its path relative to the content
 * root. The indexer, SoundAvailable and the name lists all read the same sorted table, and lookups
 * and stores turn both slash kinds into the platform separator, so a name written with either
 * slash reaches the same entry. Destroy only drops the reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Shared.Utils;

namespace Shared.ResourceManagement
{
    public class SoundFXManager
    {
        protected static SoundFXManager instance;
        protected ContentManager content;
        /// <summary>
        /// Sorted by key, so SoundFXNames and ListOfSounds come out in key order, which is the
        /// order the selection dialog lists them.
        /// </summary>
        protected SortedList<string, SoundEffect> sounds;

        public static SoundFXManager Instance
        {
            get { return instance; }
        }

        public ContentManager Content
        {
            get { return content; }
        }

        public SoundFXManager(ContentManager content)
        {
            this.content = content;
            sounds = new SortedList<string, SoundEffect>();
        }

        public SoundEffect this[string name]
        {
            get
            {
                // "sfx/boom" and "sfx\boom" become the same key on any platform.
                string realName = name.Replace('\\', Path.DirectorySeparatorChar);
                realName = realName.Replace('/', Path.DirectorySeparatorChar);
                if (sounds.ContainsKey(realName))
                    return sounds[realName];
                return null;
            }
            set
            {
                string realName = name.Replace('\\', Path.DirectorySeparatorChar);
                realName = realName.Replace('/', Path.DirectorySeparatorChar);
                // Assigning an existing name replaces its effect instead of throwing as
                // SortedList.Add would.
                if (sounds.ContainsKey(realName))
                    sounds[realName] = value;
                else
                    sounds.Add(realName, value);
            }
        }
        public IList<SoundEffect> ListOfSounds
        {
            // Keys and Values are views of the SortedList, so they reflect later loads rather than
            // being snapshots.
            get { return sounds.Values; }
        }

        public IList<string> SoundFXNames
        {
            get { return sounds.Keys; }
        }

        public void LoadSounds(string dir)
        {
            string newDir = dir;
            if (!Path.IsPathRooted(newDir))
            {
                // Relative directories are taken from the content root; the recursive calls pass
                // full paths and skip this.
                newDir = Path.Combine(content.RootDirectory, dir);
            }
            Debug.Assert(Directory.Exists(newDir), "The passed directory doesn't exist: " + newDir);

            DirectoryInfo dirInfo = new DirectoryInfo(newDir);
            DirectoryInfo[] dirs = dirInfo.GetDirectories();
            // Depth first: subdirectories are loaded before the files of this directory.
            foreach (DirectoryInfo dirInf in dirs)
            {
                LoadSounds(dirInf.FullName);
            }

            FileInfo[] files = dirInfo.GetFiles("*.wav");

            string fileSourceDir = content.RootDirectory;
            // Full path of the root, so its length can be cut from each file's full path.
            fileSourceDir = Path.GetFullPath(fileSourceDir);

            foreach (FileInfo file in files)
            {
                try
                {
                    // This is an ugly hack, but can't figure out another way to tell the content manager what I want it it WANT the path relative to...
                    string newPath = file.FullName.Substring(fileSourceDir.Length);
                    // With the root at C:\Game\Content and file C:\Game\Content\sfx\boom.wav, the
                    // cut leaves \sfx\boom.wav and this step leaves sfx\boom.wav.
                    if (newPath[0] == Path.AltDirectorySeparatorChar || newPath[0] == Path.DirectorySeparatorChar)
                        newPath = newPath.Substring(1);

                    // Changing to an empty extension can keep the dot, as in sfx\boom., so it is
                    // trimmed next, giving the asset name sfx\boom.
                    newPath = Path.ChangeExtension(newPath, "");
                    if (newPath.EndsWith("."))
                        newPath = newPath.Remove(newPath.Length-1);

                    SoundEffect effect = content.Load<SoundEffect>(newPath);
            
                    // Stored through the indexer so the key gets the same separator handling as
                    // lookups.
                    this[newPath] = effect;
                }
                catch (Exception e)
                {
                    // A failure on one file is logged and the loop carries on with the rest.
                    Log.WriteLine("Something went wrong when trying to load a sound effect from file: " + file.FullName);
                    Log.WriteLine(e.ToString());
                }

            }
        }

        public bool SoundAvailable(string filename)
        {
            if (filename == null)
                return false;
            string realName = filename;
            realName = realName.Replace('\\', Path.DirectorySeparatorChar);
            realName = realName.Replace('/', Path.DirectorySeparatorChar);

            // Same separator handling as the indexer; null has already returned false before any
            // Replace call.
            return sounds.ContainsKey(realName);
        }

        public static void Create(ContentManager content)
        {
            // In a debug build a second Create trips the assert; in any build the existing
            // instance is kept.
            Debug.Assert(instance == null, "You've already created this singleton before!");
            if (instance == null)
                instance = new SoundFXManager(content);
        }
        public static void Destroy()
        {
            Debug.Assert(instance != null, "You've already destroyed this singleton before!");
            // Clears the reference only; the loaded effects and the ContentManager are not
            // unloaded here.
            instance = null;
        }
    }
}
