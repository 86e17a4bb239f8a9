// Stand-in for Microsoft.Xna.Framework.Storage (XNA 3.1 storage devices), which MonoGame does not have.
// The device is the local disk: a container is the folder SavedGames/<container name> beside the game, created if missing.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(AppContext.BaseDirectory, "SavedGames", titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        private string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        // The container's folder; callers add the file name with Path.Combine.
        public string Path
        {
            get { return path; }
        }

        public void Dispose()
        {
        }
    }
}
