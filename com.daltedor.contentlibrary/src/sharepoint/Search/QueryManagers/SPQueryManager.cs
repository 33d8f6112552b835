/*
 * Abstract base for the search managers of a site tree: it builds the list of searchable metadata
 * fields, works out where to search, runs the search through subclass hooks, and turns the hits
 * into content nodes. Both search overloads clone the incoming query, resolve location URLs with
 * GetSearchLocation, fetch hits with the abstract GetSearchItems and wrap them in an AllChildren
 * change set while reporting progress to the monitor. People lookups (email to account name,
 * account name to profile URL) go through one shared _cache, and registerSearchProfiles fills that
 * cache as well. When another manager is set through setPeopleQueryManager, people queries and
 * lookups are delegated to it. getSearchMetadata and getSearchMetadataField read the array built
 * by initOnline, so initOnline has to run before they are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.contentlibrary.sharepoint.Search.QueryManagers
{
    /// <summary>
    /// Subclasses must supply the three-argument createQuery and GetSearchItems, and should
    /// override peopleSearch(ContentSite, ContentQuery), because the base version only checks the
    /// query type and returns null.
    /// </summary>
    abstract internal class SPQueryManager : QueryManagerEx, QueryManager
    {
        /// <summary>
        /// Holds two separator characters, backslash and pipe; filterBogusProfiles checks whether
        /// the character just before the configured prefix in an account name is one of them.
        /// </summary>
        private const string KnownAccountSeparators = "\\|";

        protected const string EMailKey = "#EMail#";
        protected const string AccountNameKey = "#AccountName#";

        protected const string SharedDocuments = "/Shared Documents";

        //*************************************************************

        internal static readonly SearchMetadata EMailField = new SearchMetadata("WorkEmail", "Work Email", true, true, "System.String");
        /// <summary>
        /// Shared with BasicPeopleSearchFields and used as the equality field when a profile URL is
        /// looked up by account name.
        /// </summary>
        internal static readonly SearchMetadata AccountNameField = new SearchMetadata("AccountName", "Account Name", true, true, "System.String");
        internal static readonly SearchMetadata ContentClassField = new SearchMetadata("ContentClass", string.Empty, true, true, "System.String");
        /// <summary>
        /// ScopeField and PathField are placed in both basic field arrays, so the same instances
        /// appear in document and people metadata.
        /// </summary>
        internal static readonly SearchMetadata ScopeField = new SearchMetadata("Scope", string.Empty, true, false, "System.String");
        internal static readonly SearchMetadata PathField = new SearchMetadata("Path", "Path", true, true, "System.String");

        //*************************************************************
        protected static readonly SearchMetadata[] BasicSearchFields =
        {
            new SearchMetadata("Author", string.Empty, true, true, "System.String"),
            new SearchMetadata("Filename", string.Empty, true, true, "System.String"),
            new SearchMetadata("FileExtension", string.Empty, true, false, "System.String"),
            new SearchMetadata("Title", string.Empty, true, true, "System.String"),
            new SearchMetadata("Size", string.Empty, true, false, "System.Int64"),
            PathField,
            new SearchMetadata("Rank", string.Empty, true, false, "System.Double"),
            new SearchMetadata("Description", string.Empty, true, true, "System.String"),
            new SearchMetadata("Created", string.Empty, true, false, "System.DateTime"),
            new SearchMetadata("Write", string.Empty, true, false, "System.DateTime"),
            new SearchMetadata("SiteTemplate", string.Empty, true, false, "System.String"),
            new SearchMetadata("IsDocument", string.Empty, true, true, "System.Boolean"),
            ScopeField,
		};

        //*************************************************************
        protected static readonly SearchMetadata[] BasicPeopleSearchFields =
        {
            new SearchMetadata("FirstName", "First Name", true, true, "System.String"),
            new SearchMetadata("LastName", "Last Name", true, true, "System.String"),
            new SearchMetadata("PreferredName", "Preferred Name", true, true, "System.String"),
            AccountNameField,
            new SearchMetadata("JobTitle", "Title", true, true, "System.String"),
            new SearchMetadata("Department", "Department", true, true, "System.String"),
            EMailField,
            new SearchMetadata("WorkPhone", "Work Phone", true, true, "System.String"),
            new SearchMetadata("MobilePhone", "Mobile Phone", true, false, "System.String"),
            new SearchMetadata("Description", "Description", true, true, "System.String"),
            new SearchMetadata("AboutMe", "About Me", true, true, "System.String"),
            new SearchMetadata("Responsibility", "Ask Me About", true, true, "System.String"),
            new SearchMetadata("Skills", "Skills", true, true, "System.String"),
            new SearchMetadata("Memberships", "Memberships", true, true, "System.String"),
            new SearchMetadata("Interests", "Interests", true, true, "System.String"),
            new SearchMetadata("PictureURL", "Picture URL", true, false, "System.String"),
            PathField,
            new SearchMetadata("UserProfile_GUID", "UserProfile GUID", true, false, "System.String"),
			ScopeField,
		};

        /// <summary>
        /// When not null, every people query, people search and cached people lookup is forwarded
        /// to this manager; it is set or cleared only by setPeopleQueryManager.
        /// </summary>
        protected SPQueryManager _externalPeopleQueryManager;

        /// <summary>
        /// Passed into people searches and result libraries; its IsOffice365 flag also selects
        /// which configuration initOnline reads.
        /// </summary>
        protected readonly SPSite _rootSite;

        /// <summary>
        /// Maps lowercased prefixed keys to account names (email entries) or profile URLs
        /// (account-name entries); entries come from lookup delegates or from
        /// registerSearchProfiles.
        /// </summary>
        protected readonly LookupDictionary<string, string> _cache = new LookupDictionary<string, string>();

        //*************************************************************
        internal SPQueryManager(SPSite rootSite)
        {
            _rootSite = rootSite;
        }

        //*************************************************************
        virtual public bool initOnline()
        {
            // A throwaway query with an empty description is created only so its default option
            // values can be read.
            QuerySyntaxtBuilder.SPQuery query =
                (QuerySyntaxtBuilder.SPQuery)createQuery(string.Empty, QueryLanguage.Advanced);
            // The query options are initialized before SelectProperties is read from them.
            query.initializeQueryOptions(false);

            // The capacity is only a starting size: with 13 basic fields it starts at 26, and the
            // list grows if more fields are added.
            List<SearchMetadata> retProvisioned = new List<SearchMetadata>(BasicSearchFields.Length * 2);

            string[] props = query.getStringsOption(
                QuerySyntaxtBuilder.SPQuery.SPQueryOptions.SelectProperties
                );
            // Each selected property becomes a string field whose extended display name is decoded
            // from the property name.
            foreach (string prop in props)
                retProvisioned.Add(
                    new SearchMetadata(prop, string.Empty, true, true,
                                       "System.String",
                                       ProvisionedSearchColumn.decodeSPSearchFieldName(prop))
                    );

            // Provisioned columns are added only when metadata search is enabled for this kind of
            // site (Office 365 or not).
            if (GlobalSitesConfiguration.EnableMetadataSearch.isTrue(_rootSite.IsOffice365))
                foreach (com.daltedor.settings.ProvisionedListItem spItem in ProvisionedSearchColumns.getInstance(_rootSite.IsOffice365).ToList(null))
                    retProvisioned.Add(
                        new SearchMetadata(spItem.getName(),
                                           string.Empty, true, true,
                                           "System.String",
                                           (spItem as ProvisionedSearchColumn).getDisplayName())
                    );
            // Basic fields go last, so getSearchMetadataField, which returns the first match by
            // name, finds a selected or provisioned field before a basic field with the same name.
            retProvisioned.AddRange(BasicSearchFields);
            // The whole field array is replaced on each call; nothing from an earlier call is
            // kept.
            _searchFields = retProvisioned.ToArray();

            return true;
        }

        /// <summary>
        /// Receives the site or folder as a ContentNode, the location URLs (entries may be null,
        /// see GetSearchLocation), the cloned query and the subsite flag; returning null or an
        /// empty array means no hits.
        /// </summary>
        abstract protected SearchItem[] GetSearchItems(ContentNode site, string[] urls, QuerySyntaxtBuilder.SPQuery query, bool includeSubSites);

        virtual protected string GetSearchLocation(SPLibrary library, Folder folder)
        {
            return library.GetLocation(folder);
        }

        /// <summary>
        /// Gives one location for a whole site collection, or one location per library when
        /// subsites are excluded.
        /// </summary>
        virtual protected string[] GetSearchLocation(SPSite site, bool includeSubsites)
        {
            if (includeSubsites) // site collection
            {
                // Scoping to the collection uses only SitePrefix; an empty prefix yields an empty
                // array rather than a null entry.
                return CultureUtils.NotEmpty(site.SitePrefix) ? new string[] { site.SitePrefix } : new string[0];
            }
            else
            {
                ContentLibrary[] libs = site.getLibraries(null);
                string[] libPaths = new string[libs.Length];

                // Content classes of list templates that must not be searched; libraries of these
                // classes get no location.
                ArrayList exclListContClasses =
                    new ArrayList(
                    sharepoint.Utils.SPListTemplateTypeHandler.getExcludedListContentClasses()
                    );
                for (int i = 0; i < libs.Length; i++)
                {
                    // Each library is cast to both SPLibrary and Folder, so every library of the
                    // site must be both types.
                    string listTemplate = ((SPLibrary)libs[i]).getString("library.ListTemplate");
                    string libContClass =
                        sharepoint.Utils.SPListTemplateTypeHandler.toListContentClass(listTemplate);

                    // An excluded library leaves a null slot, so the array keeps one entry per
                    // library; with three libraries and the middle one excluded the result is
                    // [url0, null, url2].
                    if (!exclListContClasses.Contains(libContClass))
                        libPaths[i] = GetSearchLocation((SPLibrary)libs[i], (Folder)libs[i]);
                }

                return libPaths;
            }
        }

        /// <summary>
        /// Reads the status of a search-response XML document and throws ContentLibraryException
        /// when the service reported an error along with a debug message.
        /// </summary>
        virtual protected void CheckStatus(XmlDocument document)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
            nsmgr.AddNamespace("rns", "urn:Microsoft.Search.Response");

            XmlNode nodeStatus = document.SelectSingleNode("//rns:Response/rns:Status", nsmgr);

            // A response without a Status element is treated as successful.
            if (null == nodeStatus)
                return;

            string debugError = null;
            switch (nodeStatus.InnerText)
            {
                // Any status not listed, as well as success or no results, returns without
                // checking further.
                default:
                case "SUCCESS":
                case "ERROR_NO_RESULTS_FOUND":
                    return;

                case "ERROR":
                    debugError = "An unspecified error occurred.";
                    break;

                case "ERROR_SERVER_TRANSIENT":
                    debugError = "The server is not available due to an error.";
                    break;

                case "ERROR_SERVER":
                    debugError = "A server error occurred.";
                    break;

                case "ERROR_NO_RESPONSE":
                    debugError = "The service did not respond.";
                    break;

                case "ERROR_BAD_RESULTS":
                    debugError = "The results returned are improperly formed.";
                    break;

                case "ERROR_OUT_OF_ORDER":
                    debugError = "The service is out of order.";
                    break;

                case "ERROR_NO_CONNECTION":
                    debugError = "The user is not connected to the Internet and needs to be.";
                    break;

                case "ERROR_NO_AUTHENTICATION":
                    debugError = "The user could not be authenticated.";
                    break;

                case "ERROR_NO_AUTHORIZATION":
                    debugError = "The user is not authorized to use the service.";
                    break;
            }

            // An error status throws only when a DebugErrorMessage element exists; without one the
            // method returns quietly even for an error status.
            XmlNode nodeError = document.SelectSingleNode("//rns:Response/rns:DebugErrorMessage", nsmgr);

            if (null != nodeError)
            {
                // The message combines the fixed text for the status with the service's own debug
                // text.
                throw new ContentLibraryException(
                    string.Format("Your search cannot be completed. {0}\nMore details: {1}", debugError, nodeError.InnerText)
                    );
            }
        }

        protected bool UseAlternatePeopleSearch()
        {
            return SocialConfiguration.PeopleSearchUseAlternate.isTrue();
        }

        //*************************************************************

        private string getCacheKey(string prefix, string val)
        {
            return (prefix + val).ToLowerInvariant();
        }

        //*************************************************************
        internal string getAccountNameFromEmail(string email)
        {
            // Delegation is checked before the empty check, so the external manager also receives
            // null or empty input.
            if (null != _externalPeopleQueryManager)
                return _externalPeopleQueryManager.getAccountNameFromEmail(email);

            if (string.IsNullOrEmpty(email))
            {
                return null;
            }

            // The delegate runs a people search only for a key that has to be computed; it
            // searches with the captured email rather than the lowercased key.
            return
                _cache.getValue(
                    getCacheKey(EMailKey, email),
                    delegate(string key)
                    {
                        // The simple query language is chosen when the alternate people search is
                        // configured, and the advanced one otherwise.
                        QueryLanguage qryLang = UseAlternatePeopleSearch() ? QueryLanguage.Simple : QueryLanguage.Advanced;
                        ContentQuery queryProfile = createPeopleQuery(null, qryLang);
                        queryProfile.addFieldEqualsElement(EMailField, email);
                        UserProfile[] accs = peopleSearch(queryProfile, null);
                        // Only the first matching profile is used; no match gives null.
                        return 0 < accs.Length ? accs[0].getAccountName() : null;
                    }
                );
        }

        //*************************************************************
        internal string getProfileLinkFromAccountName(string accountName)
        {
            if (null != _externalPeopleQueryManager)
                return _externalPeopleQueryManager.getProfileLinkFromAccountName(accountName);

            if (string.IsNullOrEmpty(accountName))
            {
                return null;
            }

            // Works the same way as the email lookup, but keys on the account name and returns the
            // profile URL of the first match.
            return
                _cache.getValue(
                    getCacheKey(AccountNameKey, accountName),
                    delegate(string key)
                    {
                        QueryLanguage qryLang = UseAlternatePeopleSearch() ? QueryLanguage.Simple : QueryLanguage.Advanced;
                        ContentQuery queryProfile = createPeopleQuery(null, qryLang);
                        queryProfile.addFieldEqualsElement(SPQueryManager.AccountNameField, accountName);
                        UserProfile[] accs = peopleSearch(queryProfile, null);
                        return 0 < accs.Length ? accs[0].getProfileURL() : null;
                    }
                );
        }

        //*************************************************************
        public ContentQuery createQuery(string description, QueryLanguage queryLang)
        {
            // The two-argument form always asks for a non-enterprise query.
            return createQuery(description, queryLang, false);
        }

        abstract public ContentQuery createQuery(string description, QueryLanguage queryLang, bool useEnterpriseSearch);

        //*************************************************************
        public ContentQuery createPeopleQuery(string description, QueryLanguage queryLang)
        {
            // People queries come from the external manager when one is set, so the query type
            // matches the manager that will run it.
            if (_externalPeopleQueryManager != null)
                return _externalPeopleQueryManager.createPeopleQuery(description, queryLang);
            else
                return createQuery(description, queryLang);
        }

        //*************************************************************
        private SearchItem[] filterItems(SPSite site, SearchItem[] items, bool isEnterpriseResult)
        {
            // Items are made unique by EncodedAbsUrl before filtering.
            items = com.daltedor.utils.Utils.unique(items, delegate(SearchItem v) { return v.EncodedAbsUrl; }, string.Empty);
            // Enterprise results are kept wherever they live; other results must have a URL under
            // the searched site's URL.
            if (isEnterpriseResult)
                return items;
            else
                return Array.FindAll(items,
                    delegate(SearchItem item)
                    {
                        return WebHelpers.urlStartsWith(item.EncodedAbsUrl, site.getUrl(), true);
                    }
                );
        }

        //*************************************************************
        private void worked(ContentTaskProgress monitor, int work)
        {
            // Each progress step is also the point where cancellation is tested.
            monitor.worked(work);
            monitor.testCanceled();
        }

        //*************************************************************
        public ContentChanges search(ContentSite siteArg,
                                     ContentQuery queryArg, bool includeSubsites,
                                     ChangeRefreshType refresh,
                                     ContentTaskProgress monitor)
        {
            // The query must be an SPQuery, because GetSearchItems and CloneQuery need that type.
            if (!(queryArg is QuerySyntaxtBuilder.SPQuery))
            {
                throw new ArgumentException("Argument type must be SPQuery", "queryArg");
            }

            SPSite site = siteArg as SPSite;

            if (site == null)
            {
                // A QuerySite wrapper is accepted by searching its parent site; anything else
                // without an SPSite behind it is rejected.
                if (siteArg is QuerySite)
                    site = ((ContentNode)siteArg).getParent() as SPSite;

                if (site == null)
                    throw new ArgumentException("Argument type must be SPSite", "siteArg");
            }

            // All later steps use the clone, so queryArg itself is never changed.
            QuerySyntaxtBuilder.SPQuery query = ((QuerySyntaxtBuilder.SPQuery)queryArg).CloneQuery();

            using (BlockBorderLog log = new BlockBorderLog("SPSite.Search({0}, {1}) for {2}", query.getQueryContext(), includeSubsites, site.getName()))
            {
                // Progress is out of 180 units: 30 after resolving locations, 30 after fetching,
                // 30 before producing nodes, and done() marks the rest.
                monitor.beginTask(180);

                string[] urls = GetSearchLocation(site, includeSubsites);

                worked(monitor, 30);

                SearchItem[] resp;

                using (PerformanceChecker pcProduce = new PerformanceChecker("SPSite.Search.Produce() for {0}", site.getName()))
                {
                    // Hits are filtered to the site only when the subclass returned an array.
                    resp = GetSearchItems(site, urls, query, includeSubsites);
                    if (resp != null)
                        resp = filterItems(site, resp, query.UseEnterpriseSearch);
                    Logger.Debug("SPQueryManager GetSearchItems: {0}", resp != null ? resp.Length : 0);

                    worked(monitor, 30);

                    // No hits, or all hits filtered out, gives an empty change set.
                    if (resp == null || resp.Length == 0)
                        return new AllChildren(new ContentNode[0]);

                    worked(monitor, 30);

                    // siteArg is passed as given, which may be the QuerySite wrapper rather than
                    // the resolved parent site.
                    ContentNode[] nodes =
                        new SPEnterpriseSearchResultsLibrary(_rootSite, site.getUrl(), resp, siteArg).Produce();

                    Logger.Debug("SPQueryManager GetSearchItems-Produce: {0}", nodes.Length);

                    monitor.done();
                    return new AllChildren(nodes);
                }
            }
        }

        //*************************************************************
        public ContentChanges search(Folder folder,
                                     ContentQuery queryArg,
                                     ChangeRefreshType refresh,
                                     ContentTaskProgress monitor)
        {
            if (!(queryArg is QuerySyntaxtBuilder.SPQuery))
            {
                throw new ArgumentException("Argument type must be SPQuery", "queryArg");
            }

            // A null folder and a folder from a non-SharePoint library are rejected with the same
            // error.
            if (folder == null || !(folder.getLibrary() is SPLibrary))
            {
                throw new ArgumentException("Folder's libray type must be SPLibrary", "folder");
            }

            // Clone a query in case that something wants to search in parallel
            QuerySyntaxtBuilder.SPQuery query = ((QuerySyntaxtBuilder.SPQuery)queryArg).CloneQuery();

            SPLibrary library = (SPLibrary)folder.getLibrary();

            Logger.Debug("Search({0}) for library {1} begin", query.getQueryContext(), library.getName());

            // Progress is out of 10 units: 5 after fetching, 4 after producing nodes and 1 after
            // loading content types.
            monitor.beginTask(10);

            // A folder search has exactly one location, and subsites are never included.
            string[] urls = new string[] { GetSearchLocation(library, folder) };

            SearchItem[] resp = GetSearchItems(folder, urls, query, false);

            worked(monitor, 5);

            if (resp == null || resp.Length == 0)
            {
                return new AllChildren(new ContentNode[0]);
            }

            // Hits are wrapped as items of the library being searched.
            ContentNode[] items =
                new LibSearchItems(library.getUrl(), library, resp).Produce();
            worked(monitor, 4);

            library.getContentTypes(monitor);
            worked(monitor, 1);

            monitor.done();
            return new AllChildren(items);
        }

        //*************************************************************
        public void setPeopleQueryManager(QueryManagerEx peopleQueryManager)
        {
            // Setting the same manager again does nothing; otherwise the delegate is replaced, and
            // null turns delegation off.
            if (_externalPeopleQueryManager == peopleQueryManager)
                return;

            // The cast means only SPQueryManager instances or null are accepted, and the root
            // site's current user profile is reset because people lookups may now come from a
            // different source.
            _externalPeopleQueryManager = (SPQueryManager)peopleQueryManager;
            ((SPUserProfileManager)_rootSite.getUserProfileManager()).resetCurrentUser();
        }

        //*************************************************************
        public UserProfile[] peopleSearch(ContentQuery query, PageArguments args)
        {
            // The page arguments are ignored, and an external manager searches against this
            // manager's root site, not its own.
            if (_externalPeopleQueryManager != null)
                return _externalPeopleQueryManager.peopleSearch(_rootSite, query);
            else
                return peopleSearch(_rootSite, query);
        }

        //*************************************************************
        protected virtual UserProfile[] peopleSearch(ContentSite site, ContentQuery query)
        {
            // The base version checks the query type and returns null; real searching comes from
            // overrides.
            if (!(query is QuerySyntaxtBuilder.SPQuery))
            {
                throw new ArgumentException("Argument type must be SPQuery", "queryArg");
            }

            return null;
        }

        //*************************************************************
        virtual public SearchMetadata[] getPeopleSearchMetadata()
        {
            return BasicPeopleSearchFields;
        }

        //*************************************************************
        virtual public SearchMetadata[] getSearchMetadata(bool extendedOnly)
        {
            // Extended-only mode keeps the fields that have an extended display name, such as
            // those added from selected properties or provisioned columns.
            if (extendedOnly)
                return Array.FindAll(_searchFields, delegate(SearchMetadata f) { return (f.extDisplayName != null); });
            else
            return _searchFields;
        }

        //*************************************************************
        virtual public SearchMetadata getSearchMetadataField(string name)
        {
            // Returns the first field whose name matches exactly (case-sensitive), or null when
            // none matches.
            SearchMetadata[] searchMetadata = getSearchMetadata(false);
            for (int i = 0; i < searchMetadata.Length; i++)
            {
                SearchMetadata field = searchMetadata[i];
                if (field.name.Equals(name))
                    return field;
            }

            return null;
        }

        /// <summary>
        /// Returns false, dropping the profile, only when a prefix filter is configured and the
        /// account name contains that prefix right after a backslash or pipe; with prefix "svc_",
        /// "DOMAIN\svc_build" is dropped (index 7, preceded by a backslash) while "svc_build"
        /// (index 0) is kept.
        /// </summary>
        private bool filterBogusProfiles(UserProfile prof)
        {
            string acNamePrefix = SocialConfiguration.AcountNamePrefixFilter.getValue();
            if (acNamePrefix != null)
            {
                string acName = prof.getAccountName();
                // A null account name gives index -1, so the profile is kept.
                int idx = acName != null ? acName.IndexOf(acNamePrefix) : -1;
                return (idx < 1 || -1 == KnownAccountSeparators.IndexOf(acName[idx - 1]));
            }
            return true;
        }

        //*************************************************************
        protected UserProfile[] registerSearchProfiles(UserProfile[] inProfs)
        {
            // Filtered profiles are dropped before anything is cached, so they never become lookup
            // results.
            UserProfile[] profs =
                Array.FindAll(inProfs,
                    delegate(UserProfile prof) { return filterBogusProfiles(prof); }
                );

            // Each kept profile feeds both lookup directions, using the same key format that
            // getAccountNameFromEmail and getProfileLinkFromAccountName build.
            foreach (UserProfile prof in profs)
            {
                if (CultureUtils.NotEmpty(prof.getWorkEmail()))
                {
                    _cache.setValue(getCacheKey(EMailKey, prof.getWorkEmail()), prof.getAccountName());
                }

                if (CultureUtils.NotEmpty(prof.getAccountName()))
                {
                    _cache.setValue(getCacheKey(AccountNameKey, prof.getAccountName()), prof.getProfileURL());
                }
            }
            // Only the filtered profiles are returned; the input array is left unchanged.
            return profs;
        }


        //*************************************************************
        private SearchMetadata[] _searchFields;

    }
}
