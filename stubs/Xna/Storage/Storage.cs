// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.Storage. TitleLocation (an XNA 3.1 member the port kept)
// is the folder of the running program; StorageDevice and StorageContainer instances are never made here (the code
// keeps them as null fields: device selection is skipped).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        StorageDevice() { }
    }

    public sealed class StorageContainer : IDisposable
    {
        StorageContainer() { }

        public static string TitleLocation
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        public StorageDevice StorageDevice { get; private set; }
        public bool IsDisposed { get; private set; }

        public void Dispose() { IsDisposed = true; }
    }
}
