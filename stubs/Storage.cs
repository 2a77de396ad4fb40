// Working replacement for the XNA 3.1 storage classes, which MonoGame lacks: a device is the
// local disk, and each container is a folder named after it under the save folder, created on
// open. The save folder is SavedGames under the user's local application data, or the folder that
// the environment variable XNA_STORAGE_ROOT names (tests and tries use a temporary one).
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
            string root = Environment.GetEnvironmentVariable("XNA_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SavedGames");
            }
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(root, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        private string path;

        public StorageContainer(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The game's own folder, where Content/ lands.
        /// </summary>
        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }

        public string Path
        {
            get { return path; }
        }

        public void Dispose()
        {
        }
    }
}
