/*
 * Loads and caches a SharePoint library's content types through the Lists web service.
 * initContentTypes returns the cached dictionaries, or gets ContentTypeInfo records from SPCache
 * or from getContentTypeNodes, which lists the types and fetches uncached schemas in parallel on a
 * JobPool. BuildContentTypes wraps the records as SPContentType objects, and setContentTypes
 * indexes them by id and by name under _contentTypeLock. clear(true) drops both dictionaries
 * together with their SPCache entries. The remaining virtual methods forward change, item and view
 * requests to SPUtils or the Lists service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.syncOffline;
using com.daltedor.contentlibrary.utils;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.providers {
    /// <summary>
    /// Holds the ID, Name and Description attributes from the list's content type entry, plus that
    /// type's full schema node.
    /// </summary>
    internal class ContentTypeInfo {
        public String Id, Name, Description;
        public XmlNode Schema;
    }

    internal class WSLibrarySchema : LibrarySchema {
        private readonly Object _contentTypeLock = new Object();

        protected readonly SPLibrary _library;

        /// <summary>
        /// Both dictionaries are set and reset together, so a non-null _contentTypesById is the
        /// "loaded" test.
        /// </summary>
        protected StringClosedDictionary<ContentType> _contentTypesByName, _contentTypesById;

        public WSLibrarySchema(SPLibrary library) {
            _library = library;
        }

        private SharePointConnection.ListsService Lists {
            get { return _library.getConnection( true ).Lists; }
        }

        /// <summary>
        /// Works in two passes: the first collects schemas from SPCache or queues a fetch job for
        /// each one missing, and the second rebuilds results in the server's list order.
        /// </summary>
        protected virtual ContentTypeInfo[] getContentTypeNodes(ContentTaskProgress monitor) {
            List<ContentTypeInfo> result = new List<ContentTypeInfo>();
            
            XmlNode node = Lists.GetListContentTypes( this._library.getId(),null );
            XmlNodeList list = SPXmlUtils.SelectNodes(node, "Demi:ContentType", "Demi");
            ContentSiteConnectionContext context = ContentSiteConnection.getContext();
            int totalContentTypes = SPSiteConfiguration.GetContentTypesMaxThreads.getInt();
            int totalCallsInEachThread = SPSiteConfiguration.GetContentTypesAvgCallsPerThread.getInt();

            var pool = new JobPool("GetContentTypes", totalContentTypes, totalCallsInEachThread);
            // Case-insensitive on ids; jobs write to it concurrently, so every write takes its
            // lock.
            var id2Node = new Dictionary<String, XmlNode>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlNode type in list) {
                ThreadStart job = null;
                var ctId = SPXmlUtils.GetAttributeValue(type, "ID");
                // Entries without an ID are skipped in both passes.
                if (String.IsNullOrEmpty(ctId)) continue;

                XmlNode contentTypeNode = SPCache.GetListContentType(this._library, ctId);
                if (contentTypeNode != null) {
                    lock (id2Node) {
                        id2Node[ctId] = contentTypeNode;
                    }
                } else {
                    // Each iteration declares its own ctId, so each delegate captures its own id.
                    // The job checks the cache again before calling the server, and a canceled job
                    // adds nothing.
                    pool.enqueueJob(job ?? (job = delegate() {
                        if (monitor.isCanceled()) return;
                        XmlNode resultnode = SPCache.GetListContentType(this._library, ctId) ?? Lists.GetListContentType(this._library.getId(), ctId);
                        lock (id2Node) {
                            id2Node[ctId] = resultnode;
                        }
                    }));
                }
            }
                // Blocks until every queued job has finished; cancellation is checked only
                // afterwards.
                pool.runAndWait();
            monitor.testCanceled();
            foreach (XmlNode type in list) {
                var ctId = SPXmlUtils.GetAttributeValue(type, "ID");
                if (String.IsNullOrEmpty(ctId)) continue;
                XmlNode xml;
                // Types whose schema is missing or null are dropped, so the result can be shorter
                // than the list.
                if (id2Node.TryGetValue(ctId, out xml) && xml != null)
                    result.Add(new ContentTypeInfo { Id = SPXmlUtils.GetAttributeValue(type, "ID"), Name = SPXmlUtils.GetAttributeValue(type, "Name"), Description = SPXmlUtils.GetAttributeValue(type, "Description"), Schema = xml });
            }
            return result.ToArray();
        }

        /// <summary>
        /// Marks as root folder the non-document-set folder type with the fewest field definitions;
        /// on a tie, the earlier type is kept.
        /// </summary>
        private static void findRootFolderContentType(ContentType[] values) {
            SPContentType currentMinFolderContentType = null;
            foreach ( ContentType contentType in values ) {
                if ( contentType.isFolder() && contentType.isFalse( "com.daltedor.contentlibrary.ContentType.IsDocumentSet" ) && (currentMinFolderContentType == null || contentType.getFieldsDefinition().Length < currentMinFolderContentType.getFieldsDefinition().Length ) )
                    currentMinFolderContentType = ( SPContentType ) contentType;
            }
            if ( currentMinFolderContentType != null )
                currentMinFolderContentType.setRootFolder();
        }

        /// <summary>
        /// A default name from the library's ContentType field decides the match by
        /// case-insensitive name; otherwise defValue decides.
        /// </summary>
        private bool isDefaultContentType(ContentTypeInfo inf, String defCT, bool defValue) {
            return null != defCT ? defCT.EqualsIgnoreCase(inf.Name) : defValue;
        }

        /// <summary>
        /// Content types whose ids start with this prefix are removed when the library setting
        /// AllowNewVideoDocSet is false.
        /// </summary>
        private const String videoContentType = "0x0120D520A808";
        /// <summary>
        /// Seeds the per-type SPCache entry when it is absent. Without a default name, the first
        /// type (or the only one) is marked default; for example, with three types and no default,
        /// only typesInfo[0] gets it.
        /// </summary>
        private ContentType[] BuildContentTypes(ContentTypeInfo[] typesInfo) {
            FieldDefinition fd = _library.getFieldDefinition("ContentType");
            String defCTName = null != fd ? fd.getDefaultValue() as String : null;
            SPContentType defCT = null;
            var res = Coll.ConvertAll(typesInfo, delegate(ContentTypeInfo inf) {
                if (null == SPCache.GetListContentType(_library, inf.Id)) {
                    SPCache.SetListContentType(_library, inf.Id, inf.Schema);
                }

                SPContentType ct = new SPContentType(_library, inf.Schema, inf.Id, inf.Name, isDefaultContentType(inf, defCTName, typesInfo.Length == 1 || (Object)inf == (Object)typesInfo[0]), inf.Description);
                defCT = ct.isDefault() || null == defCT ? ct : defCT;
                return ct;
            });
            return res;
        }

        /// <summary>
        /// The fetch runs outside the lock, so two callers may both fetch; setContentTypes keeps
        /// whichever set arrives first.
        /// </summary>
        public StringClosedDictionary<ContentType> initContentTypes(Boolean byId, ContentTaskProgress monitor) {
            lock (_contentTypeLock) {
                if (null != _contentTypesById)
                    return byId ? _contentTypesById : _contentTypesByName;
            }
            // Substitutes a no-op monitor, so callers may pass null.
            if (null == monitor)
                monitor = new NullContentTaskProgress();
            monitor.beginTask(-1);
            monitor.testCanceled();
            ContentTypeInfo[] nodes = null;
            try {
                // Cancellation propagates, while any other failure is logged and yields an empty
                // content type set for this call only.
                nodes = SPCache.GetContentTypes(_library) ?? SPCache.SetContentTypes(_library, getContentTypeNodes(monitor));
            } catch (JobCanceledException)
            {
                // Forward cancellation
                throw;
            } catch (Exception ex) {
                Logger.Error(ex, "getContentTypes() for {0} failed", _library.getName());
            }
            monitor.done();
            lock (_contentTypeLock) {
                setContentTypes(nodes);
                // Nothing was stored (the load failed or returned null), so an empty dictionary is
                // returned for this call and the next call tries again.
                if (null == _contentTypesById)
                    return new StringClosedDictionary<ContentType>(new List<ContentType>(), ct => ct.getID());
                return byId ? _contentTypesById : _contentTypesByName;
            }
        }

        /// <summary>
        /// Does nothing if the dictionaries already exist or nodes is null, so the first successful
        /// set wins.
        /// </summary>
        protected void setContentTypes(ContentTypeInfo[] nodes) {
            lock (_contentTypeLock) {
                if (null != _contentTypesById || null == nodes) return;
                var lcts = new List<ContentType>(BuildContentTypes(nodes));
                if ( this._library.isFalse("library.settings.AllowNewVideoDocSet") )
                    lcts.RemoveAll(ct => ct.getID().StartsWithIgnoreCase(videoContentType));
                _contentTypesById = new StringClosedDictionary<ContentType>(lcts, ct => ct.getID());
                _contentTypesByName = new StringClosedDictionary<ContentType>(lcts, ct => ct.getName());
                // The root folder is chosen after the video types have been filtered out.
                findRootFolderContentType( _contentTypesById.getValues() );
            }
        }

        /// <summary>
        /// Passes true as the third flag and a non-empty token as the last flag.
        /// </summary>
        public virtual ContentChanges getInitialChanges(IRequestBuilder reqBuilder, String token) {
            return SPUtils.directGetChanges(reqBuilder, token, true, token.NotEmpty());
        }

        public virtual ContentNode[] getListItems(IRequestBuilder r) {
            return SPUtils.directGetListItems(r.Library, r.Folder, r.GetQuery(), r.GetQueryOptions(), r.GetFieldsNodes(false));
        }

        public virtual SharepointViewDescription[] getViewsScheme() {
            return Lists.GetListViewsFromServer( _library.getId() );
        }

        /// <summary>
        /// Without force this does nothing.
        /// </summary>
        public virtual void clear(Boolean force) {
            if (!force) return;
            lock (_contentTypeLock) {
                // Removes the list-level entry (the library's, also when another instance built it)
                // and each per-type entry so the next init fetches from the server.
                SPCache.RemoveContentTypes(_library);
                // Per-type entries are removed only for types this instance has built.
                if (null == _contentTypesById)
                    return;
                foreach (ContentType ct in _contentTypesById.getValues())
                    SPCache.RemoveListContentType(_library, ct.getID());
                _contentTypesById = _contentTypesByName = null;
            }
        }
    }
}
