/*
 * Downloads a feed over a SharePointConnection, parses it as XML and wraps each node matched by
 * the entry XPath in a FeedItem. Subclasses set that XPath and register its prefixes through
 * addNamespace before reading, and GetEntries can be overridden to select entries another way.
 * Download or parse failures are logged, and the caller gets the entries built before the failure.
 * A missing connection throws instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using com.daltedor.sharepoint.services;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.feed {
    public class FeedManager: IFeedManager {
        /// <summary>
        /// Null after the parameterless constructor until setEntriesXPath is called.
        /// </summary>
        protected string _entriesXPath;

        protected XmlNamespaceManager _nsMgr = new XmlNamespaceManager(new NameTable());

        private SharePointConnection _connection = null;

        public FeedManager() {}
        
        public FeedManager(string entriesXPath) {
            _entriesXPath = entriesXPath;
        }

        public FeedManager(string entriesXPath, SharePointConnection connection) : this (entriesXPath) {
            _connection = connection;
        }

        public void setEntriesXPath(string entriesXPath) {
            _entriesXPath = entriesXPath;
        }

        public void addNamespace(string nsPrefix, string nsUri) {
            _nsMgr.AddNamespace(nsPrefix, nsUri);
        }

        /// <summary>
        /// Relies on the connection given at construction and throws ContentLibraryException
        /// without one.
        /// </summary>
        public IFeedItem[] readXmlFeed(string feedUrl) {            
            return ReadFeed(null, feedUrl);
        }



        public IFeedItem[] ReadFeed(SharePointConnection connection, string url)
        {
            // An explicit connection overrides the stored one for this call only.
            if (connection == null)
            {
                connection = _connection;
            }
            if (connection == null)
            {
                throw new ContentLibraryException("Required SharePointConnection is null");
            }
            var entries = new List<IFeedItem>();
            // A null or empty url returns an empty array without making a request.
            if (string.IsNullOrEmpty(url))
            {
                return entries.ToArray();
            }
            System.Net.WebResponse resp = null;
            try
            {
                resp = connection.GetDownloadResponse(url);
                XmlDocument xml = new XmlDocument();
                // A null resolver stops Load from fetching external DTDs or entities.
                xml.XmlResolver = null;
                using (Stream response = resp.GetResponseStream())
                {
                    xml.Load(response);
                }
                XmlNodeList xmlEntries = GetEntries(xml);
                if (null != xmlEntries)
                {
                    foreach (XmlNode xmlEntry in xmlEntries)
                    {
                        entries.Add(new FeedItem(xmlEntry));
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception is logged and not rethrown. A failed download or parse therefore
                // returns an empty array, and an error inside the loop keeps the items added
                // before it.
                var error = string.Format("Failed retreiving atom feed '{0}'", url);
                Logger.Error(e, error);
            }
            finally
            {
                // The response is closed on success and failure alike.
                if (resp != null)
                {
                    resp.Close();
                }
            }
            return entries.ToArray();
        }

        /// <summary>
        /// A null XPath or an unregistered prefix makes SelectNodes throw, which ReadFeed catches
        /// and logs.
        /// </summary>
        protected virtual XmlNodeList GetEntries(XmlDocument doc) {
            return doc.SelectNodes(_entriesXPath, _nsMgr);
        }
    }
}
