/*
 * Presents one local directory as a content site, and each of its immediate subdirectories becomes
 * a library. Library lookups rescan the disk on every call. A library is matched by id, by its
 * file-URL form or by list UUID, and lookup falls back to the offline list storage. Offline sync
 * goes from syncLibrary to syncTask to schedule. That path runs only for VFContentLibrary
 * instances and only while OfflineListItemStorage.Instance exists; it either runs the task at once
 * or queues a delayed QueuedTask. Most social, search and URL-translation services return null or
 * throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.syncOffline;
using com.daltedor.contentlibrary.syncOffline.storage;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using com.daltedor.contentlibrary.feed;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.IO;

namespace com.daltedor.contentlibrary.fileSystem
{
    public class FsSite : ContentSite, IOfflineSyncManager
    {

        /// <summary>
        /// Root directory of the site: PathWithoutSchema is used for disk access and PathUrl for
        /// id, URL and access URL.
        /// </summary>
        protected readonly FsPath _path;
        private readonly ConnectionInfoEx _connInfo;

        private readonly IProperties _factoryProperties;

        public FsSite(string path, IProperties factoryProperties)
        {
            _path = new FsPath(path);
            _connInfo = new FsConnectionInfo(this);
            _factoryProperties = factoryProperties;
            // The check runs after the fields are set, but a missing directory throws, so no
            // instance is ever returned for a path that is not on disk.
            if (!Directory.Exists(_path.PathWithoutSchema))
            {
                throw new ContentLibraryException("The file system path for the offline sharepoint folder does not exists (" + path + ")");
            }
        }

        public ConnectionInfoEx getConnectionInfo()
        {
            return _connInfo;
        }
        public ContentSite[] getSites(QueryArguments args)
        {
            return null;
        }
        public string[] getSiteCollectionData(string url)
        {
            return null;
        }
        public ContentSite[] getSiteCollections(QueryArguments args)
        {
            return null;
        }
        public string createFolder(string relativeUrl)
        {
            // Creates the directory (and any missing parents); callers get back the same string
            // they passed in.
            Directory.CreateDirectory(relativeUrl);
            return relativeUrl;
        }
        public HeadResponse sendHeadRequest(string url)
        {
            throw new NotImplementedException();
        }
        public ContentLibrary[] getLibraries(QueryArguments args)
        {
            List<FsLibrary> list = GetLibrariesInternal();
            return list.ToArray();
        }
        public ContentLibrary getLibrary(string libraryId)
        {
            // Normalized once so it can be compared with each library's getListUUID in the loop.
            string listUUID = OfflineListItemStorage.formatGuidForSQL(libraryId);
            List<FsLibrary> list = GetLibrariesInternal();
            foreach (FsLibrary library in list)
            {
                if (library.getId().EqualsIgnoreCase(libraryId) ||
                        library.getId().EqualsIgnoreCase(FsUtil.ConvertToUrl(libraryId)) ||
                        library.getListUUID().EqualsIgnoreCase(listUUID))
                    return library;
            }
            // Reached only when no directory matches; may still return null.
            return getLibraryFromDB(libraryId);
        }
        private ContentLibrary getLibraryFromDB(string id)
        {
            var storage = OfflineListItemStorage.Instance;
            if (storage == null)
                return null;
            if (!storage.listExists(id))
                return null;
            // Built only when storage exists and already knows the list; the id is passed with a
            // "--path-as-id:" prefix instead of a directory path.
            return new FsLibrary("--path-as-id:" + id, this);
        }
        public CalendarLibrary[] getCalendarLibraries()
        {
            return null;
        }
        public void refresh(SiteWebProxyData proxySettings)
        {
        }
        public ContentSite getSite(string path)
        {
            return this;
        }
        public ContentSite getRootSite()
        {
            return this;
        }
        public QueryManager getQueryManager()
        {
            return null;
        }
        public UserProfileManager getUserProfileManager()
        {
            return null;
        }
        public IFollowManager getFollowManager()
        {
            return null;
        }
        public IMicroBloggerManager getMicroBloggerManager()
        {
            return null;
        }
        public ILikesManager getLikesManager()
        {
            return null;
        }
        /// <summary>
        /// Exact, case-sensitive string comparison; any other name, including differently cased
        /// ones, yields null.
        /// </summary>
        public object getManager(String managerName)
        {
            if ("IOfflineSyncManager" == managerName)
                return this;
            else return null;
        }
        public string getSiteDescription(bool refresh)
        {
            return null;
        }
        public string getDocumentUrlByGuestUrl(string url)
        {
            throw new NotImplementedException("FsFile.getDocumentUrlByGuestUrl");
        }
        public string getDocumentUrlByWopiFrameUrl(string url)
        {
            throw new NotImplementedException("FsFile.getDocumentUrlByWopiFrameUrl");
        }
        public string getDocumentUrlByGuid(string guid)
        {
            throw new NotImplementedException("FsFile.getDocumentUrlByGuid");
        }
        public string getWopiFrameUrlByDocumentUrl(string url)
        {
            throw new NotImplementedException("FsFile.getWopiFrameUrlByDocumentUrl");
        }
        public ILabel[] GetComplianceLabels()
        {
            return null;
        }
        public ICommunityManager getCommunityManager()
        {
            return null;
        }
        public IMetricsManager getMetricsManager()
        {
            return null;
        }

        /// <summary>
        /// The refresh kind and the monitor are ignored; children are always the freshly scanned
        /// libraries.
        /// </summary>
        public ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            return new AllChildren(getLibraries(args));
        }
        public ISiteConfigData[] getProvisinedSitesConfig()
        {
            return new ISiteConfigData[0];
        }
        public bool isHyperlinkPropertyLengthLimited()
        {
            return false;
        }
        public string getSiteUrl(String url)
        {
            throw new NotImplementedException();
        }
        public bool isFile(String url)
        {
            throw new NotImplementedException();
        }
        public IFeedItem[] getActivityFeed(QueryArguments qyArgs, PageArguments pgArgs)
        {
            return null;
        }
        public byte[] downloadURL(string url)
        {
            return FsUtil.ConvertFilePathToByteArray(url);
        }
        public string getVersion()
        {
            // The version is the integer value of the SP2013 enum member followed by ".0.0.0".
            return (int)SharePointMajorVersions.SP2013 + ".0.0.0";
        }
        public string getName()
        {
            return "Offline SharePoint Sync";
        }
        public string getPath()
        {
            // Last segment of the root directory; a root ending in a separator gives an empty
            // string from Path.GetFileName.
            return Path.GetFileName(_path.PathWithoutSchema);
        }
        public string getId()
        {
            return _path.PathUrl;
        }
        public string getUrl()
        {
            return _path.PathUrl;
        }
        public string getAccessUrl()
        {
            return _path.PathUrl;
        }
        public metadata.MetadataItem getMetadata()
        {
            return null;
        }
        public ContentNode getParent()
        {
            return null;
        }
        public ContentLibrary getLibrary()
        {
            return null;
        }
        public ContentSite getSite()
        {
            return this;
        }
        public void accept(ContentNodeVisitor visitor)
        {
            visitor.visitContentSite(this);
        }
        public string getString(string propName)
        {
            switch (propName)
            {
                // A few keys get fixed answers so the site always reports itself as an offline,
                // searchable SharePoint server; every other key goes to the factory properties.
                case "site.ServerTypeName":
                    return "SharePoint";
                case "site.IsOffline":
                case "site.SupportSearch":
                    return Boolean.TrueString;
                case "PROP_IGNORE_COMPARE_CHILDREN_TYPE":
                    return Boolean.TrueString;
                default:
                    return _factoryProperties.getString(propName);
            }
        }
        public bool isTrue(string propertyName)
        {
            // Goes through getString, so the fixed keys above always test true.
            return Utils.IsTrue(getString(propertyName));
        }

        protected virtual List<FsLibrary> GetLibrariesInternal()
        {
            // Directory.GetDirectories returns full paths of immediate subdirectories only; nested
            // folders do not become libraries here.
            var dirs = Directory.GetDirectories(_path.PathWithoutSchema);
            var retVal = new List<FsLibrary>(dirs.Length);
            for (int i = 0; i < dirs.Length; i++)
            {
                // A new FsLibrary is created per directory on every call; nothing is cached
                // between getLibraries and getLibrary.
                var node = new FsLibrary(dirs[i], this);
                retVal.Add(node);
            }
            return retVal;
        }

        public IQueuedTask syncLibrary(ContentLibrary lib, OfflineSyncModes mode, bool forceImmediate)
        {
            // Plain file-system libraries never sync. Any type other than VFContentLibrary also
            // falls through to the null return below.
            var fsLib = lib as FsLibrary;
            if (fsLib != null)
            {
                //no offline sync for fs lib.
                return null;
            }

            var tasker = new LibraryOfflineTaskCreator(OfflineListItemStorage.Instance, this);
            var vfLib = lib as VFContentLibrary;
            if (vfLib != null)
            {
                // The list UUID becomes the task key, and the closure captures the mode and
                // forceImmediate so the later run uses the same settings.
                return syncTask(vfLib.getListUUID(), new TaskClass( () =>
                {
                    //Run the task and update the list
                    tasker.updateList(vfLib, mode, forceImmediate);
                }), mode, forceImmediate);
            }
            return null;
        }

        /// <summary>
        /// Returns null when storage is absent, when the mode is not recurring, or when scheduling
        /// throws. The exception is logged with the site URL rather than the key, and the end
        /// message is logged in every case.
        /// </summary>
        public IQueuedTask syncTask(string key, ITask task, OfflineSyncModes mode, bool forceImmediate)
        {
            var storage = OfflineListItemStorage.Instance;
            try
            {
                Logger.Debug("Offline sync of '{0}'. Start sync.", key);
                if (storage != null)
                {
                    return schedule(key, task, mode, forceImmediate);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Scheduling Offline sync of '{0}'in mode '{1}' failed.", getUrl(), mode);
            }
            finally
            {
                Logger.Debug("Offline sync of '{0}'. End sync.", key);
            }
            return null;
        }

        private IQueuedTask schedule(string key, ITask rtask, OfflineSyncModes syncMode, bool forceImmediate)
        {
            // Runs synchronously on the caller's thread; an exception from the task surfaces in
            // syncTask's catch and the method returns null.
            if (forceImmediate)
            {
                rtask.run();
                return null;
            }
            var scheduler = OfflineListItemStorage.Instance;
            // DueDate is now plus the mode's delay in milliseconds; for example
            // RecurringOfflineSync (60 s) is due 60000 ms later. Interval comes from configuration
            // only for the recurring mode and is 0 otherwise.
            var qtask = new QueuedTask
            {
                DueDate = DateTime.Now.AddMilliseconds(syncMode.getDelay()),
                Interval = syncMode == OfflineSyncModes.RecurringOfflineSync ? OfflineSyncConfiguration.OfflineSyncInterval.getInt() : 0,
                TaskId = key,
                RunTask = () => {
                    rtask.run();
                }
            };
            scheduler.getScheduler().addTask(qtask);
            // Every task is queued, but only recurring ones are handed back to the caller.
            return syncMode == OfflineSyncModes.RecurringOfflineSync ? qtask : null;
        }
    }
}
