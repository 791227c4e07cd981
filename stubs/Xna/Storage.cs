// Stand-in for XNA Framework 3.1: storage. The one storage device is a folder on this machine (the setting
// XNA_STORAGE, by default one under the user's local application data); a container is a folder in it,
// where the game reads and writes its files with System.IO.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>The storage device: a folder, always connected.</summary>
    public class StorageDevice
    {
        readonly string folder;

        internal StorageDevice(string folder)
        {
            this.folder = folder;
        }

        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>Opens (creating it if needed) the title's folder on the device.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string path = System.IO.Path.Combine(folder, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    /// <summary>A folder on the storage device; disposing it releases nothing here.</summary>
    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
