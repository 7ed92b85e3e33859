/*
 * Process-wide registry of XNA textures, built like the sound registry. Create makes the single
 * instance, and LoadTextures walks a directory tree, loading .png and .jpg files through the
 * ContentManager and storing each texture under its extension-less path relative to the content
 * root. Unlike the sound registry, the indexer and TextureAvailable use the name exactly as given,
 * so a lookup must use the separator that loading produced, the one in FileInfo.FullName. Destroy
 * only drops the reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Shared.Utils;

namespace Shared.ResourceManagement
{
    public class TexturesManager
    {
        protected static TexturesManager instance;
        protected ContentManager content;
        /// <summary>
        /// Sorted by key; TextureNames and ListOfTextures expose views of it in that order.
        /// </summary>
        protected SortedList<string, Texture2D> textures;

        public static TexturesManager Instance
        {
            get { return instance; }
        }

        public ContentManager Content
        {
            get { return content; }
        }

        public TexturesManager(ContentManager content)
        {
            this.content = content;
            textures = new SortedList<string, Texture2D>();
        }

        public Texture2D this[string name]
        {
            get {
                if (textures.ContainsKey(name))
                    return textures[name];
                return null;
            }
            set {
                // Assigning an existing name replaces the texture rather than throwing.
                if (textures.ContainsKey(name))
                    textures[name] = value;
                else
                    textures.Add(name, value);
            }
        }
        public IList<Texture2D> ListOfTextures
        {
            get { return textures.Values; }
        }

        public IList<string> TextureNames
        {
            get { return textures.Keys; }
        }

        public void LoadTextures(string dir)
        {
            string newDir = dir;
            if (!Path.IsPathRooted(newDir))
            {
                // Relative paths are resolved against the content root; the recursive calls pass
                // full paths.
                newDir = Path.Combine(content.RootDirectory, dir);
            }
            Debug.Assert(Directory.Exists(newDir), "The passed directory doesn't exist: " + newDir);

            DirectoryInfo dirInfo = new DirectoryInfo(newDir);
            DirectoryInfo[] dirs = dirInfo.GetDirectories();
            // Depth first: subdirectories are loaded before the files of this directory.
            foreach(DirectoryInfo dirInf in dirs)
            {
                LoadTextures(dirInf.FullName);
            }

            FileInfo[] filesPng = dirInfo.GetFiles("*.png");
            FileInfo[] filesJpg = dirInfo.GetFiles("*.jpg");
            // PNG files come first, then JPG; a png and a jpg with the same base name map to one
            // key, so the JPG, stored later, replaces the PNG.
            FileInfo[] files = new FileInfo[filesPng.Length + filesJpg.Length];
            for (int i = 0; i < filesPng.Length; i++)
                files[i] = filesPng[i];
            for (int i = 0; i < filesJpg.Length; i++)
                files[filesPng.Length + i] = filesJpg[i];

            string fileSourceDir = content.RootDirectory;
            // Full path of the root, so its length can be cut from each file's full path.
            fileSourceDir = Path.GetFullPath(fileSourceDir);
           
            foreach (FileInfo file in files)
            {
                try
                {
                    // This is an ugly hack, but can't figure out another way to tell the content manager what I want it it WANT the path relative to...
                    string newPath = file.FullName.Substring(fileSourceDir.Length);
                    if (newPath[0] == Path.AltDirectorySeparatorChar || newPath[0] == Path.DirectorySeparatorChar)
                        newPath = newPath.Substring(1);

                    // Dropping the extension can leave a trailing dot, removed next, giving the
                    // asset name ui\logo.
                    newPath = Path.ChangeExtension(newPath, "");
                    if (newPath.EndsWith("."))
                        newPath = newPath.Remove(newPath.Length - 1);

                    Texture2D texture = content.Load<Texture2D>(newPath);
                    
                    // Stored through the indexer, so loading a name again overwrites its entry.
                    this[newPath] = texture;
                }
                catch(Exception e)
                {
                    // A failure on one file is logged and the loop goes on with the rest.
                    Log.WriteLine("Something went wrong when trying to load texture from file: " + file.FullName);
                    Log.WriteLine(e.ToString());
                }
                
            }
        }

        public bool TextureAvailable(string filename)
        {
            if (filename == null)
                return false;
            // Exact key match, with no separator conversion.
            return textures.ContainsKey(filename);
        }

        public static void Create(ContentManager content)
        {
            // In a debug build a second Create trips the assert; in any build the existing
            // instance is kept.
            Debug.Assert(instance == null, "You've already created this singleton before!");
            if (instance == null)
                instance = new TexturesManager(content);
        }
        public static void Destroy()
        {
            Debug.Assert(instance != null, "You've already destroyed this singleton before!");
            // Clears the reference only; the loaded textures and the ContentManager are not
            // unloaded here.
            instance = null;
        }
    }
}
