// Stand-in for the in-house XNA port: ContentManager, which loads raw files (no .xnb) under RootDirectory by asset
// name: '\' and '/' both separate folders, the name has no extension and the loader picks the file by type:
//   Texture2D   .png .jpg .jpeg   (decoded with System.Drawing; GetData gives the file's pixels)
//   SoundEffect .wav              (PCM; the length comes from the header; silent)
//   Song        .ogg .wav         (the length comes from the Ogg stream via NVorbis, or the WAV header; silent)
//   SpriteFont  .spritefont       (an XNA font description, XML: FontName, Size, Spacing, Style, CharacterRegions)
// A relative RootDirectory is taken from the current directory (006's Main makes it the exe's folder; 007's managers
// scan the same path). A missing file throws ContentLoadException. Each asset is loaded once and cached.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
        public ContentLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ContentManager : IDisposable
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, string.Empty) { }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public IServiceProvider ServiceProvider { get; private set; }
        public string RootDirectory { get; set; }

        public virtual T Load<T>(string assetName)
        {
            string key = assetName.Replace('\\', '/');
            object asset;
            if (loaded.TryGetValue(key, out asset))
                return (T)asset;

            Type type = typeof(T);
            if (type == typeof(Texture2D))
                asset = ImageLoader.Load(Device(), Find(key, ".png", ".jpg", ".jpeg"));
            else if (type == typeof(SoundEffect))
                asset = LoadSoundEffect(key, Find(key, ".wav"));
            else if (type == typeof(Song))
                asset = LoadSong(key, Find(key, ".ogg", ".wav"));
            else if (type == typeof(SpriteFont))
                asset = SpriteFontLoader.Load(Find(key, ".spritefont"));
            else
                throw new ContentLoadException("Error loading \"" + assetName + "\": no loader for " + type.Name + ".");

            loaded[key] = asset;
            return (T)asset;
        }

        /// <summary>Disposes every loaded asset that can be and forgets them.</summary>
        public virtual void Unload()
        {
            foreach (object asset in loaded.Values)
            {
                IDisposable d = asset as IDisposable;
                if (d != null)
                    d.Dispose();
            }
            loaded.Clear();
        }

        public void Dispose() { Unload(); }

        string Find(string assetName, params string[] extensions)
        {
            string basePath = Path.Combine(RootDirectory ?? string.Empty, assetName.Replace('/', Path.DirectorySeparatorChar));
            foreach (string ext in extensions)
            {
                string path = basePath + ext;
                if (File.Exists(path))
                    return path;
            }
            throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.",
                                           new FileNotFoundException("No " + string.Join("/", extensions) + " file", basePath));
        }

        GraphicsDevice Device()
        {
            if (ServiceProvider == null)
                return null;
            IGraphicsDeviceService service = ServiceProvider.GetService(typeof(IGraphicsDeviceService)) as IGraphicsDeviceService;
            return service == null ? null : service.GraphicsDevice;
        }

        static SoundEffect LoadSoundEffect(string name, string path)
        {
            try
            {
                return new SoundEffect(name, WaveFile.ReadDuration(path));
            }
            catch (Exception ex)
            {
                throw new ContentLoadException("Error loading \"" + name + "\": " + ex.Message, ex);
            }
        }

        static Song LoadSong(string name, string path)
        {
            try
            {
                if (path.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                    return new Song(name, WaveFile.ReadDuration(path));
                using (NVorbis.VorbisReader reader = new NVorbis.VorbisReader(path))
                    return new Song(name, reader.TotalTime);
            }
            catch (Exception ex)
            {
                throw new ContentLoadException("Error loading \"" + name + "\": " + ex.Message, ex);
            }
        }
    }
}
