/*
 * Runs SharePoint searches through the SOAP search service and turns the replies into library
 * objects. Document searches read rows from a SharePointSearchAcessor built once per root site:
 * each row with a non-empty encoded absolute URL becomes a SearchItem, and any failure is logged
 * and rethrown as a content library exception. People searches clone the caller's query,
 * optionally narrow it to the People scope, send the formatted packet over the site connection,
 * parse and status-check the XML reply, and build one profile per distinct account id before
 * passing them to registerSearchProfiles. createQuery picks the query builder from the server
 * version and query language, and getPeopleSearchMetadata picks its field list by version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder;
using com.daltedor.contentlibrary.sharepoint.Search.QueryManagers;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.Data;
using search = com.daltedor.contentlibrary.search;
using visit = com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.sharepoint.Search.QueryManagers
{
    /**
     * An implementation subclass of SPQueryManager that executes queries both
     * by calling the SharePoint search service and by converting the results.
     */
    class SPQueryManagerSoap : SPQueryManager
    {
        #region Members

        /// <summary>
        /// Created once in the constructor from the root site and used for both the online check
        /// and every document search.
        /// </summary>
        private readonly SharePointSearchAcessor _searchExec;

        /// <summary>
        /// Returned by getPeopleSearchMetadata for SharePoint 2007 sites; the shared
        /// AccountNameField, EMailField and PathField entries sit in fourth, seventh and sixteenth
        /// place among the 18 fields.
        /// </summary>
        private static readonly com.daltedor.contentlibrary.search.SearchMetadata[] Basic2007PeopleSearchFields
            = {
                        new com.daltedor.contentlibrary.search.SearchMetadata("FirstName", "First Name", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("LastName", "Last Name", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("PreferredName", "Preferred Name", true, true, "System.String"),
                        AccountNameField,
                        new com.daltedor.contentlibrary.search.SearchMetadata("JobTitle", "Title", true, true, "System.String"),
                         new com.daltedor.contentlibrary.search.SearchMetadata("Department", "Department", true, true, "System.String"),
                        EMailField,
                        new com.daltedor.contentlibrary.search.SearchMetadata("WorkPhone", "Work Phone", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("MobilePhone", "Mobile Phone", true, false, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("Description", "Description", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("AboutMe", "About Me", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("Responsibility", "Responsibilities", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("Skills", "Skills", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("Memberships", "Memberships", true, true, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("PictureURL", "Picture URL", true, false, "System.String"),
                        PathField,
                        new com.daltedor.contentlibrary.search.SearchMetadata("UserProfile_GUID", "UserProfile GUID", true, false, "System.String"),
                        new com.daltedor.contentlibrary.search.SearchMetadata("Scope", string.Empty, true, false, "System.String")
                    };

        #endregion

        #region Constructors

        private static search.SearchMetadata CreateSearchMetadata(DataRow row, int[] indices)
        {
            return new search.SearchMetadata(
                GetString(row, indices[0], string.Empty),
                GetString(row, indices[1], string.Empty),
                GetBool(row, indices[2]),
                GetBool(row, indices[3]),
                GetString(row, indices[4], "System.String")
                );
        }

        private static bool GetBool(DataRow row, int index)
        {
            if (index == -1 || row.IsNull(index))
            {
                return false;
            }
            return (bool)row[index];
        }

        private static string GetString(DataRow row, int index, string defValue)
        {
            if (index == -1 || row.IsNull(index) || string.IsNullOrEmpty((string)row[index]))
            {
                return defValue;
            }
            return (string)row[index];
        }

        #endregion

        #region ctors

        internal SPQueryManagerSoap(SPSite rootSite)
            : base(rootSite)
        {
            _searchExec = new SharePointSearchAcessor(_rootSite);
        }
        #endregion ctors
        /// <summary>
        /// Short-circuits: the base initialisation runs only when the accessor reports it is
        /// online, and the result is false otherwise.
        /// </summary>
        public override bool initOnline()
        {
            return _searchExec.IsOnline && base.initOnline();
        }

        /// <summary>
        /// Returns an empty array when the accessor gives no reader; otherwise one SearchItem per
        /// row with a non-empty EncodedAbsUrl, in reader order, with two empty strings and null as
        /// the last three arguments.
        /// </summary>
        protected override SearchItem[] GetSearchItems(ContentNode contentNode, string[] urls, SPQuery query, bool includeSubSites)
        {
            #region log
            // The outer try also covers building the log, so any exception from here on is logged
            // and rethrown as a content library exception.
            try
            {
                string location = null;
                // A null or empty url list leaves location null in the log line; two urls a and b
                // are logged as "a, b".
                if (urls != null && urls.Length > 0)
                {
                    location = string.Join(", ", urls);
                }
                // Disposed in the inner finally, so the log block is closed whether reading
                // returns normally or throws.
                var log = new BlockBorderLog(
                    "GetSearchItems({0}) with query context {1}",
                    location, query.getQueryContext());

                com.daltedor.sharepoint.services.SharePointSearchDataReader data;
                try
                {
                    // The third argument is true only when the node being searched is a Folder.
                    data = _searchExec.ExecuteReader(query, urls, contentNode is Folder);
                    if (data == null) return new SearchItem[0];

                    var reader = new SearchNodeListReader(data);

                    var list = new ArrayList();

                    while (reader.read())
                    {
                        // Rows without an encoded absolute URL are dropped, so the returned count
                        // can be lower than the number of rows read.
                        if (CultureUtils.NotEmpty(reader.EncodedAbsUrl))
                            list.Add(new SearchItem(
                                                reader.Author,
                                                reader.Id,
                                                reader.LinkFilename,
                                                reader.EncodedAbsUrl,
                                                reader.Description,
                                                reader.HitHighlightedSummary,
                                                reader.Rank,
                                                reader.FileSizeDisplay,
                                                reader.DocIcon,
                                                reader.Modified,
                                                reader.IsDocument,
                                                reader.IsItem,
                                                reader.IsFolder,
                                                reader.ContentClass,
                                                string.Empty,
                                                string.Empty,
                                                null
                                            ));
                    }



                    Logger.Debug("GetSearchItems : {0} items found", list.Count);

                    // ArrayList.ToArray with an element type produces a typed SearchItem[] rather
                    // than an object[].
                    return (SearchItem[])list.ToArray(typeof(SearchItem));
                }
                finally
                {

                    log.Dispose();
                }
            }
            #endregion
            catch (Exception e)
            {
                // The query context and the node's site name are read again here for the message;
                // SPUtils then wraps the exception, and the wrapper is thrown in place of the
                // original.
                Logger.Error(e, "GetSearchItems({0}) for site '{1}' failed",
                 query.getQueryContext(),
                 contentNode.getSite().getName());

                throw SPUtils.createContentLibraryException(e);
            }
        }

        public override search.SearchMetadata[] getPeopleSearchMetadata()
        {
            // SharePoint 2007 sites get the fixed 18-field list above; all other sites get
            // BasicPeopleSearchFields.
            return _rootSite.IsSharePoint2007 ? Basic2007PeopleSearchFields : BasicPeopleSearchFields;
        }

        #region Query Functions
        public override ContentQuery createQuery(string description, QueryLanguage queryLang, bool useEnterpriseSearch)
        {
            // On SharePoint 2007 every query is SQL with the like flag true, whatever queryLang
            // asks, so prefix text matches become LIKE with %; elsewhere Simple gives a keyword
            // query, and any other language gives SQL with the flag false, so prefix matches use
            // freetext with *.
            if (_rootSite.IsSharePoint2007)
                return new SPSqlQuery(_rootSite, true, description, useEnterpriseSearch);
            else if (queryLang == QueryLanguage.Simple)
                return new SPKeywordQuery(_rootSite, description, useEnterpriseSearch);
            else
                return new SPSqlQuery(_rootSite, false, description, useEnterpriseSearch);
        }

        protected override UserProfile[] peopleSearch(ContentSite siteArg, ContentQuery queryArg)
        {
            // Runs the base implementation first and ignores what it returns.
            base.peopleSearch(siteArg, queryArg);

            // Adding the scope clause and formatting the packet work on a clone, so the caller's
            // query is left unchanged; the cast throws if the query is not an SPQuery.
            var cloned = ((SPQuery)queryArg).CloneQuery();
            // When alternate people search is on, results are restricted by adding a Scope =
            // People element to the clone's current section.
            if (UseAlternatePeopleSearch())
                cloned.addEqualsElement(ScopeField, "People");

            string qp = cloned.FormatPeopleQuery(_rootSite.IsSharePoint2007);

            // Sends the formatted packet through the site connection's search service and loads
            // the whole XML reply into one document.
            string xml = _rootSite.getConnection(true).Search.Query(qp);
            var doc = new XmlDocument();
            doc.LoadXml(xml);

            //prepare to catch the case when we're unable to query because we don't have the right profile props mapped to be queried
            CheckStatus(doc);

            // The result property blocks are in the document response namespace, so XPath needs
            // the ns prefix bound to it; an unprefixed //Properties would match nothing.
            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("ns", "urn:Microsoft.Search.Response.Document.Document");

            XmlNodeList propNodeList = doc.SelectNodes("//ns:Properties", nsm);

            var res = new List<UserProfile>();
            // Only key presence is checked; the bool value is never read. The first profile for an
            // id wins and later ones are skipped, so ids A, B, A give two profiles, A then B.
            var uniqueAccounts = new Dictionary<string, bool>();
            foreach (XmlElement propNode in propNodeList)
            {
                var up = new SPSearchResultUserProfile(siteArg, propNode, nsm);

                if (uniqueAccounts.ContainsKey(up.getId()))
                {
                    continue;
                }
                uniqueAccounts[up.getId()] = true;

                res.Add(up);
            }

            // Hands the de-duplicated profiles to registerSearchProfiles and returns whatever it
            // gives back.
            return registerSearchProfiles(res.ToArray());
        }

        #endregion


    }
}
