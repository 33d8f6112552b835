/*
 * Subclasses FsLibrary without adding members, so all behavior comes from the base class.
 */
using com.daltedor.contentlibrary.fileSystem;


namespace com.daltedor.contentlibrary.sharepoint.offline
{
    public class SPOfflineLibrarySkyDrivePro : FsLibrary
    {
        /// <summary>
        /// Passes path and site unchanged to the FsLibrary constructor.
        /// </summary>
        public SPOfflineLibrarySkyDrivePro(string path, ContentSite site) : base(path, site)
        {
        }
    }
}
