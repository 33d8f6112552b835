using System.Collections.Generic;
using System.IO;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.offline
{
    /// <summary>
    /// The local root of SharePoint offline folders: each subdirectory is a library synced by the
    /// SkyDrive Pro client.
    /// </summary>
    internal class SPOfflineSite : FsSite
    {
        public SPOfflineSite(string path, IProperties factoryProperties) : base(path, factoryProperties)
        {
        }

        protected override List<FsLibrary> GetLibrariesInternal()
        {
            var dirs = Directory.GetDirectories(_path.PathWithoutSchema);
            var retVal = new List<FsLibrary>(dirs.Length);
            foreach (var dir in dirs)
                retVal.Add(new SPOfflineLibrarySkyDrivePro(dir, this));
            return retVal;
        }
    }
}
