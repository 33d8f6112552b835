/*
 * Represents one SharePoint document library as a content library: it works out the library's path
 * and field definitions, its content types, views and permissions, and it runs document operations
 * against the server. Several transports are used side by side: the lists web service (through
 * getConnection), the FrontPage helper as a fallback, CSOM ProcessQuery posts, and REST calls for
 * permissions and compliance labels. Results are cached in instance fields: path, field-definition
 * map, resolution flag, lookup segments (also kept in SPCache), permissions, allowed content types
 * and UTC offset. refresh and ResetSchema clear different subsets of these caches. Field
 * definitions must be built (getFieldsDefinition or getFieldDefMap(true, …)) before lookup values
 * or the other field-based helpers can be used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Xml;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.frontpage;

using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.feed;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.sharepoint.providers;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.social;
using com.daltedor.settings;
using com.daltedor.contentlibrary.sharepoint.offline;



namespace com.daltedor.contentlibrary.sharepoint
{
    /**
     * A Library backed by a Share Point document library.
     */	
	public class SPLibrary : SPLibraryBase, VFContentLibrary
	{


        /// <summary>
        /// Folder key passed to SPUtils.completeAndFilterAllowed when computing the content types
        /// allowed at the library root; getAllowedContentTypes caches the result.
        /// </summary>
        private const string LibRootFolder = "LibRootFolder" ;
        private const string folderContentType = "0x0120" ;

        /// <summary>
        /// Forbidden characters for 2016-or-later sites whose nodes allow special characters:
        /// unlike the plain 365 set below, '#' and '%' are permitted. The "Representable" companion
        /// omits the control characters, so it can be printed inside the invalid-folder-name
        /// message.
        /// </summary>
        private static readonly char[] IllegalFileChars365Special = new char[] { '\"', '*', ':', '<', '>', '?', '/', '\\', '|', '\t', '\x08', '\"', '\n', '\r', '\x0c' };
		private static readonly char[] IllegalRepresentableFileChars365Special =  new char[] { '\"', '*', ':', '<', '>', '?', '/', '\\', '|' };

		/// <summary>
		/// Forbidden characters for 2016-or-later sites without special-character support;
		/// IllegalFileChars picks between this set and the one above per call.
		/// </summary>
		private static readonly char[] IllegalFileChars365 = new char[] { '\"', '#', '%', '*', ':', '<', '>', '?', '/', '\\', '|', '\t', '\x08', '\"', '\n', '\r', '\x0c' };
		private static readonly char[] IllegalRepresentableFileChars365 = new char[] { '\"', '#', '%', '*', ':', '<', '>', '?', '/', '\\', '|' };

		/// <summary>
		/// Forbidden characters for sites older than 2016. They add '&amp;', '{', '}', '!' and '~'
		/// to the 365 set.
		/// </summary>
		private static readonly char[] IllegalFileChars20x = new char[] { '\"', '#', '%', '&', '*', ':', '<', '>', '?', '/', '\\', '{', '|', '}', '!', '~', '\t', '\x08', '\"', '\n', '\r', '\x0c' };
		private static readonly char[] IllegalRepresentableFileChars20x = new char[] { '\"', '#', '%', '&', '*', ':', '<', '>', '?', '/', '\\', '{', '|', '}', '!', '~' };

		private static readonly char[] Slash = new char[] { '/' };

		/// <summary>
		/// Object-path fragment spliced into CSOMCreateDocumentLinkQuery as {0} when the link goes
		/// into the root folder: the Files collection (Id 21) hangs directly off RootFolder (Id
		/// 15).
		/// </summary>
		private const string CSOMCreateDocumentLinkInRootFolder = "<Property Id=\"21\" ParentId=\"15\" Name=\"Files\" />";
		/// <summary>
		/// Fragment for a link inside a subfolder: Folders (Id 17) → GetByUrl({0}) (Id 19) → Files
		/// (Id 21). Both fragments end in Id 21, because the Add method in the outer query names
		/// ParentId 21.
		/// </summary>
		private const string CSOMCreateDocumentLinkInRegularFolder = "<Property Id=\"17\" ParentId=\"15\" Name=\"Folders\" /><Method Id=\"19\" ParentId=\"17\" Name=\"GetByUrl\"><Parameters><Parameter Type=\"String\">{0}</Parameter></Parameters></Method><Property Id=\"21\" ParentId=\"19\" Name=\"Files\" />";
		/// <summary>
		/// Full CSOM request for adding a link file: {0} takes one of the folder fragments above,
		/// {1} the list id, {2} the base64 file content and {3} the new file name. Overwrite is
		/// sent as false, so an existing file of the same name is not replaced. Only the Name of
		/// the added file is queried back.
		/// </summary>
		private const string CSOMCreateDocumentLinkQuery = "<Request AddExpandoFieldTypeSuffix=\"true\" SchemaVersion=\"15.0.0.0\" LibraryVersion=\"15.0.0.0\" ApplicationName=\".NET Library\" xmlns=\"http://schemas.microsoft.com/sharepoint/clientquery/2009\"><Actions><Query Id=\"30\" ObjectPathId=\"23\"><Query SelectAllProperties=\"true\"><Properties><Property Name=\"Name\" ScalarProperty=\"true\" /></Properties></Query></Query></Actions><ObjectPaths><StaticProperty Id=\"1\" TypeId=\"{{3747adcd-a3c3-41b9-bfab-4a64dd2f1e0a}}\" Name=\"Current\" /><Property Id=\"2\" ParentId=\"1\" Name=\"Web\" /><Property Id=\"4\" ParentId=\"2\" Name=\"Lists\" /><Method Id=\"5\" ParentId=\"4\" Name=\"GetById\"><Parameters><Parameter Type=\"String\">{1}</Parameter></Parameters></Method><Property Id=\"15\" ParentId=\"5\" Name=\"RootFolder\" />{0}<Method Id=\"23\" ParentId=\"21\" Name=\"Add\"><Parameters><Parameter TypeId=\"{{f5c8173c-cae6-4469-a7af-3879ca3c617c}}\"><Property Name=\"Content\" Type=\"Base64Binary\">{2}</Property><Property Name=\"ContentStream\" Type=\"Null\" /><Property Name=\"Overwrite\" Type=\"Boolean\">false</Property><Property Name=\"Url\" Type=\"String\">{3}</Property></Parameter></Parameters></Method></ObjectPaths></Request>";
		/// <summary>
		/// ASPX page body stored as the link file; String.Format puts the target URL ({0}) and the
		/// description ({1}) into the URL custom property as "url, description".
		/// </summary>
		private const string CSOMCreateDocumentLinkTemplate = "<%@ Assembly Name='Microsoft.SharePoint, Version=12.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c' %><%@ Register TagPrefix='SharePoint' Namespace='Microsoft.SharePoint.WebControls' Assembly='Microsoft.SharePoint' %><%@ Import Namespace='System.IO' %><%@ Import Namespace='Microsoft.SharePoint' %><%@ Import Namespace='Microsoft.SharePoint.Utilities' %><%@ Import Namespace='Microsoft.SharePoint.WebControls' %><html xmlns:mso=\"urn:schemas-microsoft-com:office:office\" xmlns:msdt=\"uuid:C2F41010-65B3-11d1-A29F-00AA00C14882\"><Head> <META Name='progid' Content='SharePoint.Link'><!--[if gte mso 9]><xml><mso:CustomDocumentProperties><mso:URL msdt:dt=\"string\">{0}, {1}</mso:URL><mso:ContentType msdt:dt=\"string\">Link to a Document</mso:ContentType></mso:CustomDocumentProperties></xml><![endif]--></head>    <body>        <form id='Form1' runat='server'>            <SharePoint:UrlRedirector id='Redirector1' runat='server' />        </form>    </body></html>";
        
        // CSOM format request for creating folders with 0x0120 content type which is inaccesible via regular REST API because it is SharePoint generated content type
        private const string CSOMCreateFolder = "<Request AddExpandoFieldTypeSuffix=\"true\" SchemaVersion=\"14.0.0.0\" LibraryVersion=\"14.0.4536.1000\" ApplicationName=\".NET Library\" xmlns=\"http://schemas.microsoft.com/sharepoint/clientquery/2009\"><Actions><Method Name=\"SetFieldValue\" Id=\"7\" ObjectPathId=\"6\"><Parameters><Parameter Type=\"String\">ContentTypeId</Parameter><Parameter Type=\"String\">{0}</Parameter></Parameters></Method><Method Name=\"Update\" Id=\"8\" ObjectPathId=\"6\" /><Query Id=\"9\" ObjectPathId=\"6\"><Query SelectAllProperties=\"false\"><Properties><Property Name=\"FileSystemObjectType\" ScalarProperty=\"true\" /><Property Name=\"Id\" ScalarProperty=\"true\" /><Property Name=\"ContentTypeId\" ScalarProperty=\"true\" /></Properties></Query></Query></Actions><ObjectPaths><StaticProperty Id=\"1\" TypeId=\"{{3747adcd-a3c3-41b9-bfab-4a64dd2f1e0a}}\" Name=\"Current\" /><Property Id=\"2\" ParentId=\"1\" Name=\"Web\" /><Property Id=\"4\" ParentId=\"2\" Name=\"Lists\" /><Method Id=\"5\" ParentId=\"4\" Name=\"GetById\"><Parameters><Parameter Type=\"String\">{1}</Parameter></Parameters></Method><Method Id=\"6\" ParentId=\"5\" Name=\"AddItem\"><Parameters><Parameter TypeId=\"{{54cdbee5-0897-44ac-829f-411557fa11be}}\"><Property Name=\"FolderUrl\" Type=\"String\">{2}</Property><Property Name=\"UnderlyingObjectType\" Type=\"Enum\">1</Property><Property Name=\"LeafName\" Type=\"String\">{3}</Property></Parameter></Parameters></Method></ObjectPaths></Request>";

		protected readonly string _serverTemplate ;
		private readonly string _id;
		private readonly string _sitePrefix;
		private readonly string _baseType;
		/// <summary>
		/// Bit mask read by blockFolderCreation, isIRMEnabled and isOpenInWebAppsOverridden; set
		/// once in the constructor.
		/// </summary>
		private readonly ulong _flags;

		private readonly SPSite _site;
		private readonly string _name;
		private readonly string _description = null;
		private readonly LibrarySchema _schemaProvider;

		/// <summary>
		/// Stays null until getPath derives it from the list schema, unless the constructor was
		/// given a path.
		/// </summary>
		private string _path = null;

        /// <summary>
        /// int.MinValue marks "not loaded yet"; getUtcOffset replaces it on first call and never
        /// reloads afterwards.
        /// </summary>
        private int _utcOffset = int.MinValue;

        /// <summary>
        /// Cache for getAllowedContentTypes; null means recompute, and refresh resets it to null.
        /// </summary>
        private ContentType[] _libAllowedContentTypes = null;
		private SPLibraryViewFactory _viewFactory = null;

        // is used as cash - do not use directly - only through getter!! 
		private StringClosedDictionary<FieldDefinition> _fieldDefsMap;

        /// <summary>
        /// Maps a lookup target library id to the segment holding that library's items. The same
        /// dictionary object is stored in SPCache, and the field can become null after
        /// ResetLookupValues or a cache miss in refreshLookupValues.
        /// </summary>
        private Dictionary<string, SPLibrarySegment> _mapLookupedValues = new Dictionary<string, SPLibrarySegment>();

		/// <summary>
		/// Becomes true after the one-time resolution pass in getFieldsDefinition(true);
		/// ResetSchema clears it so the next resolving call runs the pass again.
		/// </summary>
		private bool _resolved = false ;

		/// <summary>
		/// EmptyMask means the permissions have not been fetched yet; getEffectivePermissions never
		/// leaves this value after a fetch attempt.
		/// </summary>
		private SPBasePermissions _effectiveBasePermisiions = SPBasePermissions.EmptyMask;

        /// <summary>
        /// Last update time reported by the offline store; only getLastSync fills it.
        /// </summary>
        private object _lastSync;

        /// <summary>
        /// Once updateDocMetadata sees a web-service failure it sets this flag, and
        /// useWebServiceToUpdateMetadata then returns false for the rest of this instance's life.
        /// </summary>
        private bool _webServicesFailed = false;

	    /**
		 * Initializes a new instance of the Share point Library.
		 */
		public SPLibrary ( string id,       SPSite site, 
							string sitePrefix, string listName, 
							string description, string path, 
							string serverTemplate, string baseType, ulong flags )
		{
			_site = site ;
			_name = listName ;
			_sitePrefix = sitePrefix ;
			_path = path;
			_id = id ;
			_description = description ;
			_baseType = baseType ;
			_serverTemplate = serverTemplate ;
			// Registers the new instance in the site's library cache from inside the constructor,
			// so the site can hand it out by id later.
			_site.addLibraryToCache ( this ) ;
			_flags = flags;

            // The schema provider chosen here serves every content type, view, list item and
            // change query that this class delegates. The REST provider is used when the site
            // supports REST views, otherwise the web-service provider.
            _schemaProvider = _site.SupportsRESTViews ?
                (LibrarySchema)new RESTLibrarySchema(_site, this) : new WSLibrarySchema(this);
		}
		# region Utilities

		private bool isWebAppsEnabled ()
		{
			// Web apps count as enabled only when the IRM bit is clear and the override bit is
			// set.
			return !isIRMEnabled() && isOpenInWebAppsOverridden ();
		}

		public bool blockFolderCreation ()
		{
			// True when bit 0x20000000 of _flags is set; getString exposes it as
			// "folder.NoRootFolderCreation".
			return ( (_flags & 0x20000000) != 0);
		}

		private bool isIRMEnabled ()
		{
			// True when bit 0x8000000000 of _flags is set; isWebAppsEnabled treats such a library
			// as not web-app capable.
			return ( (_flags & 0x8000000000) != 0 ) ;				
		}	
		
		private bool isOpenInWebAppsOverridden ()
		{
			return ( (_flags & 0x10000000) != 0 ) ;				
		}
		#endregion

		
		/// <summary>
				/// Gets the Title for this Library.
			    /// </summary>
				/// <returns> The Title of this Library. </returns>
	    public string getTitle()
		{
			return _name;
		}

        public string getServerTemplate()
        {
            return _serverTemplate;
        }
	/// <summary>
			/// Gets the Name for this Library.
			/// </summary>
			/// <returns> The Name of this Library. </returns>
	public string getName()
	{
		return _name;
	}

        /// <summary>
        /// Gets the id of this node.
        /// </summary>
        /// <returns> The id of this node. </returns>
        public virtual string getId()
        {
            return _id;
        }

		/**
		 * The relative path for this node. Relative with respect to the containing bundle id.
		 * 
		 * @return
		 */
		public string getPath()
        {
            // Returns the cached path when present, so the schema is read at most once per
            // instance.
            if (_path != null) {
                return _path ;
            }

            SharePointListSchemaTable list = getLibrarySchema() ;

                    // The path is made relative to the web by cutting the WebFullUrl prefix off
                    // RootFolder: RootFolder "/sites/a/Shared Documents" with WebFullUrl
                    // "/sites/a" gives "/Shared Documents", and the leading slash is then removed
                    // to give "Shared Documents". The cut is by length only, so RootFolder must
                    // begin with WebFullUrl.
                    string rootFolder = list.ListAttributes.Get("RootFolder") ;
		    string siteUrl = list.ListAttributes.Get("WebFullUrl");
		    if (siteUrl != null)  { 
			    rootFolder = rootFolder.Substring(siteUrl.Length);
            }
			// A null or empty root folder is cached as is; indexing rootFolder[0] is only done
			// when it has at least one character.
			if (! CultureUtils.NotEmpty(rootFolder)) {
				_path = rootFolder ;				
            } else
				_path = (rootFolder[0]=='/' ? rootFolder.Substring(1) : rootFolder) ;

			return _path ;
		}			
		#region ContentNode members

		/**
		 * @see ContentNode#accept(ContentNodeVisitor)
		 */
		public virtual void accept( ContentNodeVisitor visitor )
		{
           visitor.visitLibrary(this);
		}
		#endregion

		#region Folder members

        public ContentChanges getChildren ( QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor ) {
            // Lists only the direct items of the library root using the default options; the query
            // arguments, refresh type and monitor are not consulted.
            ContentNode[] children = SPUtils.getListItems((Folder)this, SPXmlUtils.getOptionsXml());

			return new AllChildren(children);
		}
		

		#endregion
		
		public ContentNode[] getContentNodes( string[] urls, long[] ids )
		{
            // Builds a CAML query matching FileRef against the given URLs or IDs, runs it
            // recursively through all folders and sorts the hits by item id.
            return SPUtils.getListItems(this,
                        null,
                        SPXmlUtils.GetCAMLQuery("FileRef", urls, ids, false),
                        SPXmlUtils.getOptionsRecursiveAllXml(),
                        new SortingField[] { SortingField.Id});
		}
        
        public SPLibrarySegment GetListItemsFields(String[] fields)
        {
            // The segment is synchronised before it is returned, so callers get the items already
            // loaded for the requested fields.
            SPLibrarySegment segment = new SPLibrarySegment(new SPLookupRequestBuilder(this,fields));
            segment.SynchServer();
            return segment;
        }

        public ContentNode getParent() {
            return getSite();
        }

		public ContentLibrary[] getLibraries(QueryArguments args) {
			// Returns null because a library holds no nested libraries.
			return null;
		}

        internal ListModifications getLastModifications(Folder folder, SPLibraryView view, int maxNum, XmlNode options, string token, int rangeInDays)
        {
            // Combines the view's filter with a "modified within the last N days" condition and
            // collects created and modified events from the matching documents.
            string filterQueryNonText = (view != null) ? view.getQueryFilter() : null;
            // CAML date condition relative to today: rangeInDays 7 gives OffsetDays="-7", so only
            // items modified after seven days ago qualify.
            string dateRangeQ = String.Format(@"<Gt><FieldRef Name=""Modified""/><Value Type=""DateTime""><Today OffsetDays=""{0}"" /></Value></Gt>",-rangeInDays);
            
            // Creating "and" Query by adding dateRangeQ to filterQueryNonText
            if (String.IsNullOrEmpty(filterQueryNonText))
            {
                   // Without a view filter the date condition is the whole Where clause; with one,
                   // both are wrapped in And so both must hold.
                   filterQueryNonText = dateRangeQ;
            }
            else
            {
                    filterQueryNonText = "<And>" + filterQueryNonText + dateRangeQ + "</And>";
            }
            
            Logger.Debug("Query: " + filterQueryNonText);
            XmlDocument queryDocument = new XmlDocument() ;
			XmlNode queryNode = queryDocument.CreateNode( XmlNodeType.Element, "Query", "" ) ;
			// Results are ordered by FileRef descending.
			queryNode.InnerXml= "<Where>"+ filterQueryNonText + "</Where><OrderBy><FieldRef Name=\"FileRef\" Ascending=\"False\"></FieldRef></OrderBy>";

            #region debug
            if (Logger.Instance.IsEnabled(LogEnum.Debug))
            {
                Logger.Debug("folder = " + (folder == null ? "null" : folder.getPath()));
                Logger.Debug("querynode = " + queryNode.OuterXml);
                Logger.Debug("optionsnode = " + options.OuterXml);
            }
            #endregion

            // FIELDS 
            string viewFieldsNonText = "";
            // Fixed field list for the query, so every returned document carries the creator,
            // editor, dates, check-out user, name and version used below, whatever the view shows.
            viewFieldsNonText += "<FieldRef Name=\"ID\" />";
            viewFieldsNonText += "<FieldRef Name=\"ContentTypeId\" />";
            viewFieldsNonText += "<FieldRef Name=\"Created\" />";
            viewFieldsNonText += "<FieldRef Name=\"Author\" />";
            viewFieldsNonText += "<FieldRef Name=\"Modified\" />";
            viewFieldsNonText += "<FieldRef Name=\"Editor\" />";
            viewFieldsNonText += "<FieldRef Name=\"CheckoutUser\" />";
            viewFieldsNonText += "<FieldRef Name=\"FileLeafRef\" />";
            viewFieldsNonText += "<FieldRef Name=\"Modified_x0020_By\" />";
            viewFieldsNonText += "<FieldRef Name=\"Created_x0020_By\" />";
            viewFieldsNonText += "<FieldRef Name=\"File_x0020_Type\" />";
            viewFieldsNonText += "<FieldRef Name=\"_SourceUrl\" />";
            viewFieldsNonText += "<FieldRef Name=\"LinkFilename\" />";
            viewFieldsNonText += "<FieldRef Name=\"Title\" />";
            viewFieldsNonText += "<FieldRef Name=\"_UIVersionString\" />";
                                                        	
			XmlDocument viewFieldsNonDocument = new XmlDocument() ;
			XmlNode viewFieldsNonTextNode = viewFieldsNonDocument.CreateNode( XmlNodeType.Element, "ViewFields", "" ) ;
			viewFieldsNonTextNode.InnerXml = viewFieldsNonText;

			Logger.Debug("viewFieldsNode = " + viewFieldsNonTextNode.OuterXml);

            SPContentChanges changes = SPUtils.getListItemsChanges(this, folder, queryNode, options, new System.Xml.XmlNode[] { viewFieldsNonTextNode }, maxNum, token , true ,false);

            List<DocumentChange> docChanges = new List<DocumentChange>();
            // The window start is computed from local time (DateTime.Now), while the CAML
            // condition uses the server's notion of today.
            DateTime nDaysAgo = DateTime.Now.AddDays(-rangeInDays);

            ContentNode[] contentNodes = changes.getUpdatedNodes();
            foreach (ContentNode node in contentNodes)
            {
                SPDocument doc = node as SPDocument;
                if (doc == null)
                    continue;

                Logger.Debug("doc name={0} created={1} modified={2} owner={3} version={4}",
                    doc.getName(), doc.getCreated(), doc.getModified(), doc.getOwner(), doc.getVersion());

                // Filter out checked out modification that are occuered due to a bug in sharepoint server.
                if (CultureUtils.NotEmpty(doc.getOwner()) && _site.IsSharePoint2007) {
                    int userId = doc.getOwnerID();
                    SPUserInfo info = getSite().getConnectionInfo().getUserInfo() as SPUserInfo ;
                    if (info == null || info.getUserIndex() == userId ) {
                        Logger.Debug("Filtering checked out event for user {0}.", doc.getOwner());
                        continue;
                    }
                }

                // A Created event is recorded when the document was created inside the window; the
                // same document may additionally yield a Modified event below.
                if (((DateTime)doc.getCreated()).CompareTo(nDaysAgo) >= 0)
                    docChanges.Add(new DocumentChange(doc, DocumentChangeType.Created, doc.getCreated()));

                // Decides whether a later Modified time is a real edit. Ticks are 100 ns, so
                // 36,000,000,000 ticks is one hour. When the creator is also the modifier and
                // versioning does not show a later version, the edit counts only if more than an
                // hour passed between creation and modification. Example: same user, version
                // "1.0", modified 30 minutes after creation (18,000,000,000 ticks) gives only a
                // Created event; modified two hours later gives a Modified event as well. When
                // creator and modifier differ, the edit always counts.
                long createdToModifiedTicks = ((DateTime)doc.getModified()).Ticks - ((DateTime)doc.getCreated()).Ticks;
                bool creatorIsModifier = doc.getCreatedBy() != null && doc.getCreatedBy().Equals(doc.getModifiedBy());
                bool versioningEnabled = false;
                if (isTrue("library.schema.EnableVersioning"))
                {
                    // Versioning counts only when the library setting is on, the version is
                    // neither "0.1" nor "1.0", and Modified is after Created.
                    versioningEnabled = (!"0.1".Equals(doc.getVersion()))
                        && (!"1.0".Equals(doc.getVersion()))
                        && (createdToModifiedTicks > 0);
                }
                bool scheduleTimeHasPassed = (createdToModifiedTicks > 36000000000L);
                bool assumedEdit = !(creatorIsModifier && !versioningEnabled) || scheduleTimeHasPassed;

                // A Modified event also requires Created to be strictly earlier than Modified.
                if (((DateTime)doc.getCreated()).CompareTo(doc.getModified()) < 0 && assumedEdit)
                    docChanges.Add(new DocumentChange(doc, DocumentChangeType.Modified, doc.getModified()));
            }

            DocumentChange[] documentChanges = docChanges.ToArray();
            // The changes token from the server is handed back so the next call can continue from
            // it.
            return new ListModifications(documentChanges, changes.getChangesToken(), rangeInDays);
        }
 
        public ListModifications getLastModifications(int maxNum, string token,int rangeInDays, bool recursive) {
            // Public entry point: queries from the library root, with no view filter and with
            // recursion chosen by the caller.
            XmlNode options = SPXmlUtils.getOptionsXml("", recursive) ;
            return this.getLastModifications(this, null, maxNum, options, token, rangeInDays);
        }

        internal ListModifications getLastModifications(Folder folder, int maxNum, SPLibraryView view, string token, int rangeInDays, bool recursive)
        {
            // When the folder allows special characters its path is escaped before it goes into
            // the query options.
            string url = (ContentNodePathHelper.allowSpecialCharacters(folder)) ?
                                WebHelpers.escapeSpecialCharacters(folder.getPath()) : folder.getPath();
            XmlNode options = SPXmlUtils.getOptionsXml(url, recursive);
            return this.getLastModifications(folder, view, maxNum, options, token, rangeInDays);
        }


		/// <summary>
		/// Gets a ViewFactory instance.
		/// </summary>
		/// <returns> A LibraryView instance. </returns>
		public virtual LibraryViewFactory getViewFactory() {
			// The factory is created on first use and kept; ResetViews resets its state instead of
			// replacing it.
			return _viewFactory ?? (_viewFactory = new SPLibraryViewFactory(this));
		}

		/// <summary>
		/// Gets an Feed for this Library.
        /// </summary>
        /// <returns> Feed for this Library. </returns>
		public IFeedItem[] getLibraryFeed() {
			// Reads the RSS feed at getFeedUrl over an opened site connection.
			return new RssManager().ReadFeed(getConnection(true), getFeedUrl());
		}

		/// <summary>
		/// Gets the category name for this library.
		/// </summary>
		/// <returns> The category name for this library. </returns>
		public String getCategoryName() {
			return getName();
		}

		/**
         * Gets the full Share point URL relative to this instance web application.
         * The full URL is constructed by using the URL of the site and
         * the relative path supplied as a parameter.
         */
         internal string getUrl(string relativeUrl) {
            // Joins the site URL and the relative URL with exactly one slash between them (see
            // CombinePaths).
            return CombinePaths(_site.getUrl(), relativeUrl);
        }

        #region Create Document Functions
	    			
		/// <summary>
		/// Chooses the forbidden-character set by site version and by whether this library allows
		/// special characters; IllegalRepresentableFileChars follows the same choice for its
		/// printable subset.
		/// </summary>
		public char[] IllegalFileChars => _site.IsSharePoint2016OrLater ? ( ContentNodePathHelper.allowSpecialCharacters(this) ? IllegalFileChars365Special : IllegalFileChars365) : IllegalFileChars20x;
		public char[] IllegalRepresentableFileChars => _site.IsSharePoint2016OrLater ? ( ContentNodePathHelper.allowSpecialCharacters(this)? IllegalRepresentableFileChars365Special : IllegalRepresentableFileChars365) : IllegalRepresentableFileChars20x;

        public string createLegalName( string filename ) {
            // File names are capped by GetMaxSharepointFileLength; a cap of 0 means no name-length
            // cap.
            return this.createLegalName(this, filename, GetMaxSharepointFileLength(_site));
		}

        //custom folder name creator
        public string createLegalFolderName( string name ) {
            // Folder names use the folder cap, which is 4 characters shorter than the file cap on
            // pre-2019 sites.
            return this.createLegalName(this, name, GetMaxSharepointFolderLength(_site));
        }
        
        //get max file length
        internal static int GetMaxSharepointFileLength(SPSite site)
        {
            // 0 disables the name-length check in createLegalName; older sites cap names at 127
            // characters.
            return site.IsSharePoint2019OrLater ? 0 : 127;
        }

        //get max folder length
        internal static int GetMaxSharepointFolderLength(SPSite site)
        {
            return site.IsSharePoint2019OrLater ? 0 : 123;
        }   
        
        //get max url length - SharePoint2019OrLater supports longer url then prev. versions
        private int GetMaxSharepointUrlLength()
        {
            // Longest URL allowed: 400 characters on 2019 or later, 260 before.
            return _site.IsSharePoint2019OrLater ? 400 : 260;
        }

        /// <summary>
        /// Strips forbidden characters, cuts the name to maxLength while keeping the extension,
        /// then shortens it again so the folder path plus name fits the URL limit.
        /// </summary>
        internal string createLegalName(Folder folder, string filename, int maxLength ) {
            filename = WebHelpers.removeFileIllegalChars( filename, IllegalFileChars ) ;

            string extension = com.daltedor.utils.Utils.GetExtension(filename) ?? string.Empty;
            // Example: maxLength 127, a 130-character name with a 5-character extension keeps its
            // first 122 characters plus the extension, giving 127.
            if( maxLength > 0 && filename.Length > maxLength )
                filename = filename.Substring(0, maxLength - extension.Length) + extension;

            // Just for making sure.
            int reducedLength = new Uri(folder.getUrl()).LocalPath.Length + filename.Length;
            int maxUrlLength = GetMaxSharepointUrlLength();

            //SP server truncates url to the maximal url length; to avoid this error we need to do it in advance.
            if( reducedLength > maxUrlLength &&
                reducedLength - maxUrlLength < filename.Length - extension.Length )
                filename = filename.Substring(0, filename.Length - (reducedLength - maxUrlLength) - extension.Length) + extension;

            // The forbidden-character filter runs again on the shortened result before it is
            // returned.
            filename = WebHelpers.removeFileIllegalChars( filename, IllegalFileChars ) ;

            return filename ;
        }
		
		/// <summary>
		/// Adds a contnet to the Library.
		/// </summary>
		/// <param name="folder"> The Folder that will contain this content. </param>
		/// <param name="docName"> The name of the document. </param>
		/// <param name="contentType"> The content type of the uploaded content. </param>
		/// <param name="fileBits"> The byte array contianing the fileBits. </param>
		/// <param name="createNewName"> True if the method needs to compute an alternative name, false otherwise. </param>
		/// <returns> The Node that represents the new Document. </returns>
		public Document uploadDocument ( Folder folder, string docName, ContentType contentType, ContentInputStream fileBits, bool createNewName )
		{
            // Upload logic lives in FileHttpTransferHelper; the operations object binds it to this
            // library, the target folder and the requested content type.
            return FileHttpTransferHelper.uploadDocument(folder, docName, fileBits, createNewName, new com.daltedor.contentlibrary.sharepoint.Utils.SPFileHttpTransferOperations(this, folder, contentType ));
		}

		public Document updateDocument ( Document doc, ContentInputStream fileBits, string changeComment ) {
            // Updates reuse the same helper with the library itself as folder and no content type.
            return FileHttpTransferHelper.updateDocument(doc, fileBits, changeComment, new com.daltedor.contentlibrary.sharepoint.Utils.SPFileHttpTransferOperations(this, this, null));
		}

		public ContentInputStream getDownloadStream(String fullUrl)
        {
            Logger.Debug("Starting getDownloadStream({0})", fullUrl);
            try
            {
                // First tries a direct download over the site connection; the response is passed
                // along with its stream so both stay together in the adapter.
                WebResponse response = getConnection(true).GetDownloadResponse(fullUrl);
                return new ContentInputStreamAdapter(response.GetResponseStream(), response);
            }
            catch
            {
                // On any failure it retries through FrontPage, using the URL made relative to the
                // site's access URL and URL-decoded.
                string relativeUrl = HttpUtility.UrlDecode(AccessUrlToRelativeUrl(fullUrl));
                WebResponse e3;
                FrontPageStatus fpStatus;
                Stream stream;
                fpStatus = getFrontPageHelper().GetDocument(relativeUrl, out stream, out e3);
                if (fpStatus.IsError)
                {
                    Logger.Error("SPlibrary.getDownloadStream({0}) failed", fullUrl);
                    // A FrontPage error status ends the attempt with an ApplicationException
                    // carrying the FrontPage message.
                    throw new ApplicationException(fpStatus.getMessage());
                }
                return new ContentInputStreamAdapter(stream, e3);
			}
		}		
		

		#endregion

		/**
		 * Return the feed url for this library.
		 * 
		 * @return
		 */
		public string getFeedUrl () {
			// The feed URL is the site URL plus the configured feed page, with the library id as
			// the List parameter, and the result is URI-escaped.
			return SPUtils.EscapeUriString(getSite().getUrl() + Properties.Settings.Default.DocLibFeedUrl + "?List=" + getId());
		}

        private Dictionary<string, List<PersonOrGroupFieldDefinition>> GetPersonOrGroupFieldDefinitions(FieldDefinition[] viewFields)
        {
            // Groups person-or-group fields by the user list they point to, taking them from
            // viewFields or, when that is null, from all field definitions. Fields whose list name
            // is null or empty are logged and skipped.
            FieldDefinition[] personOrGroupFields = Array.FindAll(viewFields ?? getFieldsDefinition(), fldDef => fldDef is SPFieldPersonOrGroup);

            Dictionary<string, List<PersonOrGroupFieldDefinition>> userFieldsByList = new Dictionary<string, List<PersonOrGroupFieldDefinition>>();

            foreach (FieldDefinition fieldDef in personOrGroupFields)
            {
                SPFieldPersonOrGroup personOrGroupFieldDef = (SPFieldPersonOrGroup)fieldDef;
                String listName = personOrGroupFieldDef.getList();
                if (String.IsNullOrEmpty(listName))
                {
                    Logger.Debug("Field \"" + fieldDef.getName() + "\" refers to empty user list name.");
                    continue;
                }
                if (!userFieldsByList.ContainsKey(listName))
                    userFieldsByList.Add(listName, new List<PersonOrGroupFieldDefinition>());
                userFieldsByList[listName].Add(personOrGroupFieldDef);
            }

                return userFieldsByList;
            }

        private void ResolveTaxonomyFields()
        {
            // Initialises every non-hidden taxonomy field; resolveData calls this.
            FieldDefinition[] taxonomyFields = Array.FindAll(getFieldsDefinition(), fldDef =>
                fldDef is TaxonomyFieldDefinition && !fldDef.isHidden());

            foreach (TaxonomyFieldDefinition field in taxonomyFields)
            {
                field.init();
            }
        }

        public void ResolveUsersInfos(params long[] ids)
        {
            // Resolves the given user ids against every user list referenced by any
            // person-or-group field in the library.
            resolveUsersInfos(GetPersonOrGroupFieldDefinitions(null), ids);
        }

        private void resolveUsersInfos(Dictionary<string, List<PersonOrGroupFieldDefinition>> fieldsByListName, params long[] ids)
        {
            foreach (string userListName in fieldsByListName.Keys)
                resolveUserInfos(userListName, fieldsByListName[userListName], ids);
        }

        private void resolveUserInfos(string userListName, IEnumerable<PersonOrGroupFieldDefinition> fields, params long[] ids)
        {
            // Requests each distinct display field once per user list; a field without a show
            // field contributes "Title".
            List<String> fieldsToShow = new List<string>();
            foreach (PersonOrGroupFieldDefinition fieldDef in fields) {
                string showField = ((SPFieldPersonOrGroup)fieldDef).getShowField() ?? "Title" ;
                if (!fieldsToShow.Contains(showField))
                    fieldsToShow.Add(showField);
            }

            SPUtils.resolveUserInfos(getSite(), userListName, new string[0], fieldsToShow, ids);
            }

        public void resolveUsersInfos(ContentNode[] nodes, LibraryView view)
            {
            // Only person-or-group fields among the view's fields are considered, and each
            // referenced user list is resolved separately.
            Dictionary<string, List<PersonOrGroupFieldDefinition>> fieldsByListName = GetPersonOrGroupFieldDefinitions(SPUtils.getViewFields(this, view));
            foreach (string ListName in fieldsByListName.Keys)
                resolveUsersInfos(nodes, ListName, fieldsByListName[ListName]);
                }

        private void resolveUsersInfos(ContentNode[] nodes, string userListName, IEnumerable<PersonOrGroupFieldDefinition> fields)
                    {
            // Uses the dictionary as a set of distinct user ids found in those fields across all
            // nodes; nodes without metadata and non-person values are skipped.
            Dictionary<long, long> hashIds = new Dictionary<long, long>();
            foreach (PersonOrGroupFieldDefinition fieldDef in fields)
            {
                foreach (ContentNode node in nodes)
            {
                    if (node.getMetadata() == null)
                        continue;
                    SPPersonOrGroupValue value = node.getMetadata().getFieldValue(fieldDef) as SPPersonOrGroupValue;
                    if (value == null)
                        continue;
                    foreach (long id in value.getUserIds())
                        hashIds[id] = id;
                }
            }
            // Returns without a server call when no node references any user.
            if (hashIds.Count == 0)
                return;
            Logger.Debug("Resolve users for " + userListName);
            long[] ids = new long[hashIds.Count];
            hashIds.Keys.CopyTo(ids, 0);
            resolveUserInfos(userListName, fields, ids);
        }

        /**
         * Return the sub folder specified by a filename
         * 
         * @param fileName
         * @return
         */
        public Folder getSubFolder ( string fileName ) {
            // Returns null when the name does not exist or names a document rather than a folder.
            return getContentNode(fileName) as Folder ;
        }

        /**
         * Return the document by is name
         * 
         * @param fileName
         * @return
         */
        public Document getDocument ( string fileName ) {
            return getContentNode (fileName) as Document ;
        }
		
		/**
		 * Gets a content node by its id.
		 */
		public ContentNode[] getContentNodesByIds( string[] strIds )
		{
            // Ids are parsed with the invariant culture before the lookup; the returned nodes then
            // get their user fields resolved.
            long[] ids = new long[strIds.Length];
            for (int i = 0; i < strIds.Length; i++) {
                ids[i] = CultureUtils.InvParseLong(strIds[i]);
            }

            ContentNode[] res = SPUtils.getContentNodesByIds(this, ids);
            resolveUsersInfos(res, null);
            return res ;
		}

        public ContentNode[] getRefreshedContentNodes(ContentNode[] nodes) {

            // Refetches the nodes from the server and resolves their user fields with the default
            // view fields.
            ContentNode[] res = SPUtils.getRefreshedContentNodes(this, nodes);
            resolveUsersInfos(res, null);
            return res;
		}

        public void resolveData()
        {
            ResolveTaxonomyFields();
        } 

        /// <summary>
        /// Returns upper-bound of time since last document modification.
        /// </summary>
        /// <returns>Value representing last modification time of the library, taken from the
        /// last sync timestamp of the offline library when it is available.</returns>        
        public virtual object getLastSync(bool refresh)
            {
            // With an offline store the timestamp is fetched when refresh is requested or nothing
            // is cached yet. Without an offline store the cached value (null at first) is returned
            // unchanged.
            if (OfflineInst != null){
                if (refresh || _lastSync == null){
                    _lastSync = OfflineInst.getLastUpdateTime(this.getListUUID());
                }
            }
   		    return _lastSync;
        }

		// Auto Label (Retention Label)	
        public void setLabel(ContentNode node, ILabel label)
        {
			// Posts to the item's SetComplianceTag() endpoint with the label's text and its
			// delete-block, edit-block and super-lock settings; isEventBasedTag is always sent as
			// false.
			UriQueryBuilder itemEndpoint = LibraryRestExt.getItemEndpoint(node).addPathSegment("SetComplianceTag()");
            IDictionary<String,Object> request = ExtJson.CreateJsonObj();
            request["complianceTag"] = label.getDisplayText();
            request["isEventBasedTag"] = false;
            request["isTagPolicyHold"] = label.blockDelete();
            request["isTagPolicyRecord"] = label.blockEdit();
            request["isTagSuperLock"] = label.isTagSuperLock();

            RESTRequestProviderExt.sendJsonPost(_site, itemEndpoint, request);
        }

		public string postCSOMRequest(string url, string payload)
		{
			// Requires the site connection to be a RESTConnection; the cast throws otherwise.
			return ((RESTConnection)getConnection(true)).postRestRequest(url, false, payload);
		}

		#region VFContentLibrary members
        public ContentNode getRefreshedContentNode ( ContentNode node ) {
			ContentNode[] nodeArray = getRefreshedContentNodes(new ContentNode[]{ node }) ;
			// Returns null unless the refresh yields exactly one node.
			return nodeArray.Length == 1 ? nodeArray[0] : null;			
		}

		public Folder getRefreshedFolder () {
			return this;
		}


		#region User & Permission Management 

		public void moveCopyItems ( string sourceFolderUrl, string targetFolderUrl, string[] itemNames, string[] newItemNames, bool overwrite, bool copy ) {
            FrontPageStatus status = null;

            // Copies keep each item's original name, while moves use newItemNames[i], so
            // newItemNames must be at least as long as itemNames when moving. The loop stops at
            // the first failed item, and the items before it stay copied or moved.
            for (int i = 0; i < itemNames.Length; i++) {
                if (copy) {
					status = getFrontPageHelper().CopyResource(
						CombinePaths(sourceFolderUrl, itemNames[i]), CombinePaths(targetFolderUrl, itemNames[i]), overwrite);
                } else {
					status = getFrontPageHelper().MoveResource(
						CombinePaths(sourceFolderUrl, itemNames[i]), CombinePaths(targetFolderUrl, newItemNames[i]), overwrite);
                }
                if(status.IsError) {
                    break;
                }
            }
            
            // if(status.is error ) throw exception . 
            if (status != null && status.IsError)
                throw new ContentLibraryException(status.getMessage());
        }

		public void removeFiles(string[] urls)
        {
            string urlsMsg = String.Empty;
            if (urls != null) urlsMsg = String.Join(", ", urls);
            FrontPageStatus status;
            // All URLs go to FrontPage in a single RemoveResources call; an error status becomes a
            // ContentLibraryException.
            using (new BlockBorderLog("SPLibrary.removeFiles({0})", urlsMsg))
            {
                status = getFrontPageHelper().RemoveResources(urls);
            }
            if (status.IsError)
                throw new ContentLibraryException(status.getMessage());
        }

        /// <summary>
        /// Decides whether items are removed through FrontPage rather than the lists web service:
        /// always on SharePoint 2007, otherwise the value cached on the site, otherwise a lookup in
        /// the settings.
        /// </summary>
        private bool useItemsRemovalMethod2007()
        {
            if (_site.IsSharePoint2007)
                return true;   
            
            if (_site.UseFrontpageForRemovingItems.HasValue)
                return _site.UseFrontpageForRemovingItems.Value;
            
            ISettingsProvider provider = BaseConfigurationElement.MainProvider;
            // Without a settings provider the answer is false and, unlike the lookup below, is not
            // cached on the site.
            if (provider == null) {
                return false;
            }
            bool result = false;
            string[] sites = provider.getSubItems("Sites");
            // Each entry under "Sites" names its URL in the "url" property or, failing that, in
            // its own value; the first entry whose URL equals the site URL exactly supplies the
            // UseFrontpageForRemovingItems flag.
            foreach (string firstPart in sites) {
                string path = "Sites\\" + firstPart;
                string siteUrl = provider.getProperty(path, "url");
                if (String.IsNullOrEmpty(siteUrl))
                    siteUrl = provider.getValue(path);

                if (getSite().getUrl().Equals(siteUrl)) {
                    result = com.daltedor.utils.Utils.IsTrue(provider.getValue(path + "\\" + "UseFrontpageForRemovingItems"));
                    break;
                }
            }

            // The result, false included, is cached on the site, so the settings are scanned at
            // most once per site.
            _site.UseFrontpageForRemovingItems = result;
            return result;
        }

        public BatchResult removeItems(ContentNode[] nodes, bool fromParentOnly, ContentTaskProgress prog)
        {
            // -1 starts the task without a known amount of work.
            prog.beginTask(-1);

            // Sharepoint 2007 does not support removing items by web services.
            if (useItemsRemovalMethod2007())
            {
                // FrontPage removal goes by node path; a ContentLibraryException becomes a failed
                // batch result with its message, while a cancellation is rethrown.
                String[] pathes = new String[nodes.Length];
                for (int i = 0; i < nodes.Length; i++)
			{
                    pathes[i] = nodes[i].getPath();
                }
                try
                {
                    removeFiles(pathes);
                    prog.done();
                }
                catch (JobCanceledException)
                {
                    throw;
                }
                catch (ContentLibraryException e)
                {
                    return new SPBatchResult(false, e.Message);
                }
                return new SPBatchResult(true, string.Empty);
            }
            using (new BlockBorderLog("SPLibrary.removeItems({0})", nodes))
            {
                // Otherwise a single delete batch goes through UpdateListItems, and SPBatchResult
                // reads the per-node outcome from the response.
                XmlNode result = UpdateListItems(SPXmlUtils.CreateDeleteDocumentsQuery(nodes));
                prog.done();
                return new SPBatchResult(nodes, result);
            }
        }

        internal void undoCheckOut(String fullUrl)
        {
            try
            {
                // A false result from the service means the document was not checked out.
                if (!getConnection(true).Lists.UndoCheckOut(fullUrl))
                    throw new ContentLibraryException(Properties.ErrorMessages.DocumentNotCheckedOut);
            }
            catch (SharePointException e)
            {
                Logger.Error(e, "undoCheckOut {0} failure", fullUrl);
                bool isSoapException = e.InnerException is System.Web.Services.Protocols.SoapException;

                // Error code 0x19 or a SOAP fault inside the exception switches to FrontPage using
                // the site-relative URL; any other service error is wrapped and rethrown.
                if (e.ErrorCode == 0x19 || isSoapException)
                {
                    String path = FullUrlToRelativeUrl(fullUrl);
                    // A URL outside the site has no relative form, so FrontPage cannot be tried
                    // and an unknown-error exception is thrown.
                    if (String.IsNullOrEmpty(path))
                        throw new ContentLibraryException(Properties.ErrorMessages.Error_Unknown);
                    FrontPageStatus status = getFrontPageHelper().UndoCheckOutDocument(path);
                    if (status.IsError)
                        throw SPUtils.createContentLibraryException(e);
                }
                else
                {
                    throw SPUtils.createContentLibraryException(e);
                }
            }
        }

        internal void checkOutFile(string fullUrl, bool toLocal)
        {
            SharePointConnection connection = getConnection(true);
            try
            {
                // A false result from the service is reported as "already checked out"; toLocal is
                // sent to the service as the strings "true" or "false".
                if (!connection.Lists.CheckOutFile(fullUrl, toLocal ? "true" : "false", ""))
                    throw new ContentLibraryException(Properties.ErrorMessages.DocumentAlreadyCheckedOut);
            }
            catch (SharePointException e)
            {
                Logger.Error(e, "checkOutFile ( {0}, {1} ) failure", fullUrl, toLocal);

                bool isSoapException = e.InnerException is System.Web.Services.Protocols.SoapException;

                // Same fallback rule as undoCheckOut: error code 0x19 or a SOAP inner exception
                // leads to a FrontPage check-out; a FrontPage error rethrows the original error
                // wrapped.
                if (e.ErrorCode == 0x19 || isSoapException)
                {
                    String path = FullUrlToRelativeUrl(fullUrl);
                    if (String.IsNullOrEmpty(path))
                        throw new ContentLibraryException(Properties.ErrorMessages.DocumentAlreadyCheckedOut);
                    FrontPageStatus status = getFrontPageHelper().CheckOutDocument(path);
                    if (status.IsError)
                        throw SPUtils.createContentLibraryException(e);
                }
                else
                {
                    throw SPUtils.createContentLibraryException(e);
                }
            }
        }

       
	    public virtual bool approveReject (ApprovalStatus approveStatus, String comment)
	    {
		    // Approves or rejects the library node itself through the shared helper below.
		    return this.approveReject ((ContentNode)this, approveStatus, comment);
	    }

	    /// <summary>
	    /// The library root carries no moderation state of its own.
	    /// </summary>
	    public ApprovalStatus getApprovalStatus ()
	    {
		    return null;
	    }

	    public string getApprovalComments ()
	    {
		    return string.Empty;
	    }

	    internal bool approveReject (ContentNode node, ApprovalStatus approveStatus, String comment)
	    {
		    // Always returns true; failures surface as exceptions from SPModerationHelper.Update.
		    SPModerationHelper moderationHelper = new SPModerationHelper(node.getId(), approveStatus, comment, this);
		    moderationHelper.Update();

		    return true;
	    }

        internal void checkInFile(string fullUrl, string comment, string checkInType, bool tryFPFallback)
        {
            SharePointConnection connection = getConnection(true);
            try
            {
                // A false result from the service means the document was not checked out.
                if (!connection.Lists.CheckInFile(fullUrl, comment, checkInType))
                    throw new ContentLibraryException(Properties.ErrorMessages.DocumentNotCheckedOut);
            }
            catch (SharePointException e)
            {
                // Without the fallback flag, or for a URL outside the site, the original
                // SharePointException is rethrown unchanged.
                if (tryFPFallback == false)
                    throw;

                Logger.Debug("Trying to check-in using wevdav...");
                String path = FullUrlToRelativeUrl(fullUrl);
                if (String.IsNullOrEmpty(path))
                    throw;

                Logger.Error(e, "checkInFile ({0}, {1}, {2}) failed", fullUrl, comment, checkInType);
                try
                {
                    // Check-in type "1" sends an empty comment to FrontPage; other types pass the
                    // comment on.
                    String str = checkInType == "1" ? String.Empty : comment;
                    FrontPageStatus status = getFrontPageHelper().CheckInDocument(path, str);
                    if (status.IsError)
                        throw;
                }
                catch (Exception)
                {
                    Logger.Error("Failed to check-in using wevdav");
                    throw SPUtils.createContentLibraryException(e);
                }
            }
        }
		#endregion

        internal String FullUrlToRelativeUrl(String fullUrl)
        {
            return FullUrlToRelativeUrl(fullUrl, true);
        }

        internal String FullUrlToRelativeUrl(String fullUrl, bool escape)
        {
            // Both URLs are normalised the same way before the prefix test. With site
            // ".../sites/a" and file ".../sites/a/Docs/x.docx" the result is "Docs/x.docx"; a URL
            // not under the site gives null.
            String siteUrl = VirtualPathUtility.AppendTrailingSlash(getSite().getUrl());
            String normalizedSiteUrl = WebHelpers.normalizeUrl(siteUrl, escape);
            String normalizedFullUrl = WebHelpers.normalizeUrl(fullUrl, escape);

            return !normalizedFullUrl.StartsWith(normalizedSiteUrl) ? null : normalizedFullUrl.Substring(normalizedSiteUrl.Length);
        }

        internal String AccessUrlToRelativeUrl(String fullUrl)
        {
            ContentSite site = getSite();
            // Same prefix cut against the site's access URL, without normalisation; a URL that
            // does not start with it gives null.
            String siteUrl = site.getAccessUrl();
            siteUrl = VirtualPathUtility.AppendTrailingSlash(siteUrl);
            if (!fullUrl.StartsWith(siteUrl))
                return null;

            return fullUrl.Substring(siteUrl.Length);
        }

        #region Create Content Type

        public ContentType[] getContentTypes( ) {
            return getContentTypes(null);
        }

        public ContentType[] getContentTypes( ContentTaskProgress monitor ) {
            // Values of the provider's content type map; the provider may reuse a previously
            // loaded map.
            return Coll.getValues(_schemaProvider.initContentTypes(true, monitor));
        }

        public ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
        {
            // Computed once from all content types filtered for the root folder; the monitor is
            // only used by that first call, and refresh clears the cache.
            if( _libAllowedContentTypes == null) {
                _libAllowedContentTypes = SPUtils.completeAndFilterAllowed(this, getContentTypes(monitor), LibRootFolder) ;
			}
			
			return _libAllowedContentTypes ;
        }

        /// <summary>
        /// Joins with exactly one slash: ("a/", "/b") gives "a/b", ("a", "b") gives "a/b", and an
        /// empty or null prefix gives "/b".
        /// </summary>
        private static string CombinePaths(string prefix, string postfix) {
            postfix = postfix.TrimStart('/');
            if (CultureUtils.NotEmpty(prefix) && prefix.EndsWith("/")) {
                return prefix + postfix;
            } else {
                return prefix + "/" + postfix;
            }
        }

        internal FrontPageHelper getFrontPageHelper()
        {
            return _site.getFrontPageHelper();
        }

        internal SharePointConnection getConnection(bool open)
        {
            return _site.getConnection(open);
        }

        public override SharePointListSchemaTable getLibrarySchema()
        {
            // Sets the shared schema cache duration before every schema read, then fetches the
            // schema by library id over an opened connection.
            SharePointConnection.ListsService.SchemaCacheDuration = ContentSiteConnection.s_ContentCacheDuration;
            return getConnection(true).Lists.GetListSchemaTable(getId());
        }

        #endregion

        #region Site & Binded Fields

        internal string Name
        {
            get
            {
                return _name;
            }
        }


        internal string SitePrefix
        {
            get
            {
				return _sitePrefix;
            }

        }

        /**
		 * Return the enclosing Site object for this Library.
		 * 
		 * @return
		 */
        public override ContentSite getSite()
        {
            return _site;
        }
        #endregion Site & Binded Fields
        #region ContentLibrary members

		/**
		 * @see ContentLibrary#getLibrary(String)
		 */
        public Folder getFolder( string path )
        {
            // Resolves a library-relative folder path: an empty path gives null, and the library's
            // own path (compared case-insensitively) gives the library itself.
            if (string.IsNullOrEmpty(path))
                return null;

            Logger.Debug("SPLibrary.getFolder: path = " + path + " library path  = " + this.getPath());
            if (CultureUtils.EqualsIgnoreCase(path, getPath()))
                return this;
            
            // A path without '/' that is not the library path cannot name a folder inside it, so
            // null is returned without a query.
            if (path.IndexOf('/') == -1)
                return null ;

            // Example: path "Docs/A/B" with site prefix "sites/x" queries the name
            // "sites/x/Docs/A/B" inside folder "Docs/A".
            String name = String.IsNullOrEmpty(this.SitePrefix) ? path : this.SitePrefix + "/" + path;  // Site prefix is joined by slash
                        
            String folderPath = path.Substring(0, path.LastIndexOf('/'));
            if (ContentNodePathHelper.allowSpecialCharacters(this)) folderPath = WebHelpers.escapeSpecialCharacters(folderPath);

            Logger.Debug("option path: {0}, when allowSpecialCharactes set to: {1}", folderPath, ContentNodePathHelper.allowSpecialCharacters(this));
            // Recursive options rooted at the parent folder; the CAML query matches the full name,
            // and the first folder among the results is returned, or null.
            XmlNode optionsNode = SPXmlUtils.getOptionsXml( folderPath , true) ;
            XmlDocument queryDoc = SPXmlUtils.GetCAMLQuery(name) ;
            CollectListItemsVisitor collectFolders = new CollectListItemsVisitor();
            collectFolders.visit(SPUtils.getListItems(this, null, queryDoc, optionsNode, new SortingField[] { SortingField.Id }));

            Folder[] resultFolders = collectFolders.Folders;
            return resultFolders.Length > 0 ? resultFolders[0] : null;
        }

        public ContentLibrary getLibrary()
        {
            return this ;
        }
        #endregion ContentLibrary members

        #region ContentNode members
		/**
		 * @see ContentNode#getUrl()
		 */
		public string getUrl()
        {
            // Site URL joined with the library path.
            return getUrl(getPath()) ;
        }

        public ContentNode getContentNode(string fileName)
        {
            return SPUtils.getContentNode(this, this, fileName);
        }

        public ContentNode[] getContentNodes(string fileName, bool checkUploadConflicts)
        {
            // Wraps the single lookup result for the array-based API; checkUploadConflicts is not
            // consulted.
            return FolderHelper.toArray(getContentNode(fileName));
        } 

        public virtual bool useWebServiceToUpdateMetadata {
            get {
                // The web service is used only until it fails once, never on SharePoint 2007, and
                // only when the sidebar setting enables it.
                return !_webServicesFailed && !_site.IsSharePoint2007 &&
                    SidebarConfiguration.UseWebServiceToUpdateMetadata.isTrue();
            }
        }

        /// <summary>
        /// Updates the specified document metadata.
        /// </summary>
        /// <param name="contentNode">The content node.</param>
        /// <param name="newVals">The new vals.</param>
        /// <returns>True if success, false otherwise.</returns>
        public virtual bool updateDocMetadata(ContentNode contentNode, Hashtable newVals) {

            // Tries the web service first, then FrontPage when the web service is disabled, failed
            // or returned false.
            bool isSuccess = false;
            ContentLibraryException error = null;
            if (useWebServiceToUpdateMetadata) {
                try {
                    isSuccess = webServiceUpdateDocMetatdata(contentNode, newVals);
                } catch (ContentLibraryException e) {
                    // From now on, use front page.
                    _webServicesFailed = true;
                    Logger.Error("Update metadata using web services failed. Using FP from now on. {0}", e);
                    error = e;
                } catch (Exception e) {
                    throw e;
                }
            }

            if (!isSuccess) {
                isSuccess = frontPageUpdateDocMetadata(contentNode, newVals);
            }

            // The stored web-service error is thrown only when FrontPage also returned false; an
            // exception from FrontPage propagates by itself.
            if (!isSuccess && error != null) {
                throw error;
            }
            return isSuccess;
        }

        protected bool frontPageUpdateDocMetadata(ContentNode contentNode, Hashtable newVals) {
            string url = contentNode.getUrl();
            Logger.Debug("SPlibrary.updateDocMetadata({0})", url);
            // FrontPage receives the site-relative URL without escaping.
            return frontPageUpdateDocMetadata(FullUrlToRelativeUrl(url, false), newVals);
        }

        protected bool frontPageUpdateDocMetadata(string relativeUrl, Hashtable newVals) {
            SharePointConnection connection = getConnection(true);
            FrontPageStatus status;
            try {
                String resVals = FormatValues(newVals);
                status = getFrontPageHelper().UpdateMetaInfo(relativeUrl, resVals);
            } catch (Exception e) {
                // Network and SharePoint exceptions are converted to ContentLibraryException;
                // anything else propagates unchanged.
                if (e is WebException || e is SharePointException)
                    throw SPUtils.createContentLibraryException(e);
                throw;
            }

            if (status.IsError) {
                // This status code makes the method return false instead of throwing, which lets
                // updateDocMetadata report failure or rethrow its stored web-service error.
                if (status.Status == 9961477L)
                    return false;

                Logger.Error("SPlibrary.updateDocMetadata({0}) failed", relativeUrl);
                throw new ApplicationException(status.getMessage());
            }

            return true;
        }

        internal XmlNode UpdateListItems(XmlNode updates) {

            ContentSiteConnectionContext context = ContentSiteConnection.getContext();
            int retries = SPSiteConfiguration.SaveConflictRetries.getInt();
            int retryDelay = SPSiteConfiguration.SaveConflictDelay.getInt();

            // Save-conflict retries and their delay come from the site configuration and are
            // passed to the lists service.
            return getConnection(true).Lists.UpdateListItems(getId(), updates, retries, retryDelay);
        }

        protected bool webServiceUpdateDocMetatdata(ContentNode contentNode, Hashtable newVals)
        {
            // An empty id marks a new document; for an existing one the id is written into
            // newVals, so the caller's table is modified.
            bool isNewDocument = string.IsNullOrEmpty(contentNode.getId()); // new document
            if (false == isNewDocument)
                newVals["ID"] = contentNode.getId();

            try {
                // New documents are created in their parent folder, which must be a Folder;
                // existing ones are updated by the ID in newVals.
                XmlNode queryNode = isNewDocument ? SPXmlUtils.CreateNewQuery(newVals, (Folder)contentNode.getParent()) : SPXmlUtils.CreateUpdateQuery(newVals);
                XmlNode result = UpdateListItems(queryNode);
                CamlResponse response = new CamlResponse(result);
                if (response.isError())
                {
                    Logger.Error("ErrorCode=" + response.getErrorCode());
                    // Known CAML error codes map to specific ContentLibraryError kinds. The lock
                    // code is specialised only for Documents, with the URL and owner in the
                    // message; for other nodes it falls through to the generic exception with the
                    // server's message.
                    switch (response.getErrorCode())
                    {
                        case 0x80070005L: throw ContentLibraryError.UsernameOrPasswordIncorrect.create();
                        case 0x81020016L: throw ContentLibraryError.ItemNotFound.create();
                        case 0x81020089L: throw ContentLibraryError.ItemLockedForEdit.create(response.getErrorMessage());
                        case 0x810200C6L: throw ContentLibraryError.ServerValidationError.create(response.getErrorMessage());
                        case 0x81020036L:
                            if (contentNode is Document)
                            {
                                String url = contentNode.getUrl();
                                String user = ((Document)contentNode).getOwner();
                                throw ContentLibraryError.ItemLockedByOtherUser.create(
                                        String.Format(Properties.ErrorMessages.ItemLockedByOtherUser, url, user));
                            }
                            break;
                    }
                    throw new ContentLibraryException(response.getErrorMessage());
                }
                // After a successful create the new item id is stored in newVals["ID"] for the
                // caller.
                if (isNewDocument)
                    newVals["ID"] = response.getAffectedID();
            } catch (WebException e) {
                throw SPUtils.createContentLibraryException(e);
            } catch (SharePointException e) {
                throw SPUtils.createContentLibraryException(e);
            }

            return true;
        }

        /// <summary>
        /// Builds the FrontPage meta-info string: entries "name;&lt;type&gt;W|value" separated by
        /// ';', all URL-encoded. A field not found in the definitions is formatted as a single
        /// string. Entry order follows Hashtable enumeration.
        /// </summary>
        private string FormatValues(Hashtable values)
        {
            StringBuilder buf = new StringBuilder();

            bool addEol = false;
            foreach (String name in values.Keys) {
                FieldDefinition fieldDef = getFieldDefinition(name);
                FieldTypeEnum type = fieldDef != null ? fieldDef.getFieldType() : FieldTypeEnum.SingleString;
                MetaDataHelper.FormatItem(buf, addEol, name, (String)values[name], type);
                addEol = true;
            }

            return HttpUtility.UrlEncode(buf.ToString());
        }

        private class MetaDataHelper {
            public static void FormatItem(StringBuilder sb, bool addEol, string name, string value, FieldTypeEnum type) {
                // Every entry after the first is preceded by ';', so the caller passes false only
                // for the first.
                if (addEol)
                    sb.Append(";");

                // Encoded static names are decoded first; "Title" is then renamed to "vti_title".
                name = formatStaticName(name);
                if (name.Equals("Title"))
                    name = "vti_title";

                string resultVal = EscapeVectorChars(value);
                // Type letter: "B" for yes/no, "T" for a date with a value, "S" for an empty date
                // and for everything else. Example: field "Is_x0020_Done" of type yes/no with
                // value "1" gives "Is Done;BW|1".
                string resultType = (type == FieldTypeEnum.YesNo) ? "B" :
                    (type == FieldTypeEnum.DateAndTime) ?
                        (CultureUtils.NotEmpty(value) ? "T" : "S") : "S";

                // Date values skip the character escaping; a parsable date is rewritten in the
                // invariant "R" (RFC 1123) pattern, and an unparsable one is kept as given.
                if (type == FieldTypeEnum.DateAndTime) {
                    resultVal = value;

                    if (CultureUtils.NotEmpty(value)) {
                        // Calculate R representation instead of T
                        try {
                            DateTime dt = (DateTime)com.daltedor.utils.Utils.parseDateTime(value, true);
                            // R Format is the format required to write MetaInfo
                            resultVal = dt.ToString("R", DateTimeFormatInfo.InvariantInfo);
                        } catch { }
                    }
                }

                sb.AppendFormat("{0};{1}W|{2}", name, resultType, resultVal);
            }

            /// <summary>
            /// Prefixes a backslash to \ | ] ; = [ so the separators of the meta-info format stay
            /// unambiguous; for example "a;b" becomes "a\;b".
            /// </summary>
            private static String EscapeVectorChars(string value)
            {
                StringBuilder ret = new StringBuilder();
                foreach (char c in value) {
                    switch (c) {
                        case '\\':
                        case '|':
                        case ']':
                        case ';':
                        case '=':
                        case '[':
                            // These chars need to be escape...
                            ret.Append("\\");
                            break;
                    }
                    ret.Append(c);
                }
                return ret.ToString();
            }

            private static string formatStaticName(string name)
            {
                // _x###_
                MatchCollection res = Regex.Matches(name, @"_x[0-9a-fA-F]{4}_");
                foreach (Match m in res) {
                    // Takes the four hex digits between "_x" and the closing "_" and replaces the
                    // whole token with that character: "_x0020_" has its last "_" at index 6, so
                    // Substring(2, 4) gives "0020", which becomes a space.
                    string hex = m.Value.Substring(2, m.Value.LastIndexOf("_") - 2);
                    int charCode = Convert.ToInt32(hex, 16);
                    var withoutChar = (char)charCode;
                    name = name.Replace(m.Value, withoutChar.ToString());
                }
                return name;
            }
        }

        public bool ValidateFolderName(string folderName)
        {
            // Rejects names with forbidden characters, with leading or trailing dots, or with
            // "..": ".a", "a." and "a..b" all fail.
            return folderName.IndexOfAny(IllegalFileChars) == -1
                && folderName.Trim('.').Length == folderName.Length
                && !folderName.Contains("..");
        }

        internal ApplicationException createFolderNameException(string name)
        {
            // The message lists only the printable forbidden characters.
            string message = String.Format(Properties.ErrorMessages.InvalidFolderName, name, new string(IllegalRepresentableFileChars));
            return new ApplicationException(message);
        }

        public Document createDocumentLink(string docLinkName, string linkDescription, string linkUrl, string parentPath, ContentType contentType)
        {
            // The link page is UTF-8 encoded and sent as base64 content; names and paths are
            // XML-escaped with SecurityElement.Escape before they go into the request.
            string linkContent = String.Format(CSOMCreateDocumentLinkTemplate, linkUrl, linkDescription);
            string encodedContent = Convert.ToBase64String(Encoding.UTF8.GetBytes(linkContent));
            string serviceUrl = _site.getUrl() + "/_vti_bin/client.svc/ProcessQuery";
            string listId = ExtJson.toJsonGuid(getListUUID());
            bool inRootFolder = String.IsNullOrEmpty(parentPath);
            string folderPart = inRootFolder ? CSOMCreateDocumentLinkInRootFolder : MiscExts.format(CSOMCreateDocumentLinkInRegularFolder, SecurityElement.Escape(parentPath));
            string payload = MiscExts.format(CSOMCreateDocumentLinkQuery, folderPart, listId, encodedContent, SecurityElement.Escape(docLinkName));
            // The CSOM reply is a JSON array whose first element carries ErrorInfo; a non-null
            // ErrorMessage becomes an ApplicationException.
            IDictionary<String, Object> response = (IDictionary<String, Object>)ExtJson.readJsonArray(postCSOMRequest(serviceUrl, payload))[0];
            string errorMessage = ExtJson.getString(response, "ErrorInfo.ErrorMessage");
            if (errorMessage != null)
                throw new ApplicationException(errorMessage);

            // The new link is read back by its library-relative name, so the returned Document
            // reflects the server's state.
            return getDocument(inRootFolder ? docLinkName : String.Format("{0}/{1}", parentPath, docLinkName));
        }

        public Folder createFolder(string folderName, string parentPath, ContentType contentType, IPropertiesBase createOptions)
        {
            // Invalid names fail before any server call.
            if (!ValidateFolderName(folderName))
                throw createFolderNameException(folderName);

            string errorText;
            XmlNode result = null;
            // Server-relative parent URL: site prefix "sites/x" and parent "Docs/A" give
            // "/sites/x/Docs/A".
            string folderUrl = CombinePaths(_sitePrefix, parentPath);
            if (folderUrl != string.Empty && !folderUrl.StartsWith("/"))
                folderUrl = "/" + folderUrl;

            // The CSOM route, which can set the folder content type directly, is used only when
            // configured, when a content type is given, when special characters are not allowed,
            // and on 2010 or 2013-and-later sites.
            if (SPSiteConfiguration.CreateFolderUse2010Rest.isTrue() && contentType != null &&
                !ContentNodePathHelper.allowSpecialCharacters(this) &&
                (_site.IsSharePoint2010 || _site.IsSharePoint2013OrLater))
            {
                try
                {
                    string serviceUrl = _site.getUrl() + "/_vti_bin/client.svc/ProcessQuery";
                    string payload = MiscExts.xmlFormat(CSOMCreateFolder, contentType.getID(), getId(), folderUrl, folderName);
                    IDictionary<String, Object> response = (IDictionary<String, Object>)ExtJson.readJsonArray(postCSOMRequest(serviceUrl, payload))[0];
                    errorText = ExtJson.getString(response, "ErrorInfo.ErrorMessage");
                }
                catch (Exception e)
                {
                    // Fall back to the lists web service when the server rejects the CSOM request
                    if (ExceptionUtils.isWebException(e) && NetExceptionUtils.getStatusCode(e) == HttpStatusCode.InternalServerError)
                    {
                        XmlNode createQuery = SPXmlUtils.CreateCAMLParam2CreateFolder(folderName, folderUrl, contentType, _site.IsSharePoint2007);
                        result = UpdateListItems(createQuery);
                        errorText = SPUtils.GetErrorText(result);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            else
            {
                XmlNode createQuery = SPXmlUtils.CreateCAMLParam2CreateFolder(folderName, folderUrl, contentType, _site.IsSharePoint2007);
                result = UpdateListItems(createQuery);
                errorText = SPUtils.GetErrorText(result);
            }

            // Any error text reported by either route becomes an ApplicationException.
            if (errorText != null)
                throw new ApplicationException(errorText);

            string folderPath = parentPath + "/" + folderName;
            // On sites other than 2007, or without a content type, the new folder is simply read
            // back.
            if (!_site.IsSharePoint2007 || contentType == null)
                return getFolder(folderPath);

            try
            {
                // On 2007 the content type id from the lists service reply is compared with the
                // requested one, and a mismatch is corrected through a FrontPage metadata update.
                // Failures here are only logged, and the folder is still returned.
                string createdContentTypeId = result["Result"]["z:row"].Attributes["ows_ContentTypeId"].Value;
                if (!CultureUtils.EqualsIgnoreCase(contentType.getID(), createdContentTypeId))
                {
                    Hashtable values = new Hashtable(1);
                    values["ContentTypeId"] = contentType.getID();
                    frontPageUpdateDocMetadata(folderPath, values);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to update content type for folder {0}", folderPath);
            }
            return getFolder(folderPath);
        }

        public Folder createFolder(string folderName, ContentType contentType, IPropertiesBase createOptions)
        {
            // Creates the folder directly under the library root.
            return createFolder(folderName, getPath(), contentType, createOptions);
        }
        #endregion

        #region getURL & accessURL
        public string getAccessUrl()
		{
            // URI-escaped form of getUrl.
            return SPUtils.EscapeUriString(getUrl());
		}
		#endregion 

		#region ContentLibrarySettings members
		public override string getString( string propName )
        {
			switch(propName) {
			case "library.schema.Description" :
			    return _description;
			case "library.DefaultOrderByField" :
                // Leaves the switch for the final return: null on 2019-or-later sites with
                // stream-based changes enabled, "FileLeafRef" otherwise.
                break;
			case "library.LibraryIcon" :
            case "library.sp.ItemIcon":
                return null;
			case "library.SupportsWebApps" :
                return isWebAppsEnabled().ToString();
            case "library.HasCommitRequiredFields":
                return _site.hasCommitRequiredFields(getId()).ToString();
            case "library.HasRequiredFields":
                return _site.hasRequiredFields(getId()).ToString();
			case "folder.NoRootFolderCreation" :
                return blockFolderCreation().ToString();
			case "library.ListType" :
                // List type, display name and template always describe a document library,
                // whatever the server template.
                return SPListTemplateTypeHandler.toName(SPListTemplateType.DocumentLibrary.ToString("d"));
            case "library.ListDisplayName":
                return SPListTemplateTypeHandler.toDisplayName(SPListTemplateType.DocumentLibrary.ToString("d"));
            case "library.ListTemplate":
                return SPListTemplateType.DocumentLibrary.ToString("d");
            case "library.FullySupportsPersonalViews":
                return _site.SupportsRESTViews.ToString();
            case "library.settings.StrictViewFields":
                return base.getString(propName);
            case "library.ImplicitNewTemplates":
                return _site.IsOffice365.ToString();
            case "library.SupportsRecentItemsView":
            case "library.SupportsMetadataEditing":
            case "library.SupportsMetadata":
                return Boolean.TrueString;
            case "library.sp.TemplateId":
                return getServerTemplate();
            case "library.sp.VirtualRMSFieldName":
                // Names "_col_IsRecord" only when the library defines that field.
                return (getFieldDefinition("_col_IsRecord") != null ) ? "_col_IsRecord" : null ;
			case "library.settings.LookupThreshold" :
                // A configured threshold wins; otherwise 2016-or-later sites use "10" and older
                // sites get null.
                string res = base.getString(propName);
                if (res != null) return res;
                return _site.IsSharePoint2016OrLater ? "10" : (string) null;
            case "library.settings.SupportAbsoluteRowLimit":
                return SPSiteConfiguration.SupportAbsoluteRowLimit.getValue();
            case "library.SupportsOfflineLibrarySync":
                // On 2013 and later, sync is shown unless the site setting says otherwise; on 2010
                // only when the setting is true; on older sites never.
                String val = _site.getString("config.site.ShowLibrarySync");
                if (_site.IsSharePoint2013OrLater) {
                    return (!String.IsNullOrEmpty(val) ? SPUtils.IsTrue(val) : true).ToString();
                } else {
                    return _site.IsSharePoint2010 ? SPUtils.IsTrue(val).ToString() : false.ToString();
                }
			case "node.OnlineAccessUrl" :
                return getAccessUrl();
            case "library.SupportsViewCreation":
                // Without REST support, view creation defaults to false and upload to true (see
                // testPermission).
                return testPermission(SPBasePermissions.ManagePersonalViews, false).ToString();
			case "node.OfflineAccessUrl" :
                return SPOfflineUtils.getOfflineLocationForUrl(getAccessUrl(), false);
            case "library.canUpload":
                return testPermission(SPBasePermissions.AddListItems, true).ToString();
            default :
                return base.getString(propName);
			}

            return (_site.IsSharePoint2019OrLater && NavigationConfiguration.GetChangesUsingStream.isTrue(true)) ? null : "FileLeafRef";
        }
        public bool UseRenderAsStreamAPI {
            get {
                // Stream changes apply only on 2019-or-later sites and when enabled for this
                // library id; the setter stores the choice per library, and GetChanges turns it on
                // after a SOAP failure.
                return _site.IsSharePoint2019OrLater && NavigationConfiguration.GetChangesUsingStream.isTrueFor(getId());
            }
            set {
                NavigationConfiguration.GetChangesUsingStream.setValueFor(getId(), value);
            }
        }

        /// <summary>Test if the user has a specific permission.
        /// </summary>
        /// <returns>True if the user has the specified permission, false otherwise.</returns>
        /// <param name="bit">The right that needs to be checked.</param>
        /// <param name="defVal">The rights that will be returned if the permissions cannot be retrieved.</param>
        private bool testPermission(SPBasePermissions bit, bool defVal)
        {
            // Without REST support the permission mask cannot be read, so the given default is
            // returned.
            return _site.SupportsREST ? (getEffectivePermissions() & bit) != 0 : defVal ;
        }

        public MetadataItem getMetadata()
        {
            return null;
		}
         #endregion ContentLibrarySettings members

		#region ContentNodeProperties members
		/// <summary>Returns the ID of the most recent meeting instance on which the user saved this item.
		/// </summary>
		/// <returns>The Id of the meeting. 
		/// -1 if the item is 
		/// Currently unsupported in SP2010 !!!! Meaning always -1
		/// </returns>
		/// <seealso cref="http://msdn.microsoft.com/en-us/library/microsoft.sharepoint.workflow.spwordemailhelper.meetinginstanceid.aspx">For more information, see Official website.</seealso>
		public int getMeetingInstanceID()
		{
			// drop standard for this filed - if it does not exists will just be -1
			return -1 ; // meeting InstanceID will always be -1 se we will always use the default binary view
		}
			#endregion 

		internal string GetLocation(Folder folder)
		{
			// Leading-slash location of a folder: site prefix "sites/x" and folder path "Docs/A"
			// give "/sites/x/Docs/A"; an empty prefix gives "/Docs/A".
			return "/" + CombinePaths(_sitePrefix, folder.getPath() ).TrimStart('/');
		}

        public String getListUUID()
        {
            // The list UUID is the "ID" attribute of the list schema, so every call reads the
            // schema.
            return getLibrarySchema().ListAttributes["ID"];
        }

        /// <summary>
        /// Returns Content type by specific name, throws exception if no exists.
        /// </summary>
        /// <param name="contentTypeName"></param>
        /// <returns></returns>
        public ContentType getContentType(string contentTypeName) {
            // Looked up in the map returned by initContentTypes(false, null); getContentTypeById
            // indexes the map returned with true instead.
            return _schemaProvider.initContentTypes(false, null)[contentTypeName];
        }

        /// <summary>
        /// Returns Content type by specific id, throws exception if no exists.
        /// </summary>
        /// <param name="contentTypeId"></param>
        /// <returns></returns>
        public ContentType getContentTypeById(string contentTypeId) {
            return _schemaProvider.initContentTypes(true, null)[contentTypeId];
        }

        public string getModifiedBy()
        {
            return null;
        }

        public UserInfo getCreatedByInfo()
        {
            return null;
        }

        public Object getCreated()
        {
            return null;
        }

        public string getCreatedBy()
        {
            return null;
        }

        public UserInfo getModifiedByInfo()
        {
            return null;
        }

        public Object getModified()
        {
            return null;
        }

		// Common

		public string sendToRecordCenter (Document doc)
		{
			string documentUrl = doc.getAccessUrl();
			string siteAccessUrl = getSite().getAccessUrl();
			// Builds the send-to-record-center page URL with the document's URL relative to the
			// site as SourceUrl and the library's AllItems view as Source. The document access URL
			// must start with the site access URL, because it is cut by length.
			string sourceUrl = siteAccessUrl + "/_layouts/SendToOfficialFile.aspx";
			string relativeUrl = documentUrl.Substring(siteAccessUrl.Length);
			string source = getAccessUrl() + "/Forms/AllItems.aspx";
			String url = sourceUrl + "?SourceUrl=" + relativeUrl + "&Source=" + source;

			SharePointConnection conn = getConnection(true);
			// Issues the request through the connection's retry wrapper and returns the response
			// text.
			return ((RESTConnection)conn).RetryWebCall<string>(url, delegate { return WebHelpers.GetResponseText(((RESTConnection)conn).CreateWebRequest(url)); });
		}

        public int getUtcOffset()
        {
            if (_utcOffset == int.MinValue)
            {
                // Defaults to 0 when the regional settings have no TimeZone value; the offset is
                // then cached, so later calls do not read the schema again.
                _utcOffset = 0;
                SharePointListSchemaTable site = _site.getListSchema(getId());
                string utcOffset = site.RegionalSettings["TimeZone"];
                if (utcOffset != null)
                    CultureUtils.InvTryParse(utcOffset, out _utcOffset);
            }
            return _utcOffset;
        }

        public FieldDefinition[] getFieldsDefinition()
        {
            return getFieldsDefinition(false);
        }

        /**
         * Return cached field definitions. Not resolved! Can be used to speed up indexing ..
         */
        internal StringClosedDictionary<FieldDefinition> getFieldDefMap( bool init, bool resolve) {
            // With init false the map is returned as is, possibly null, without touching the
            // server; with init true it is built first and resolved when requested.
            if(init)
                getFieldsDefinition(resolve);

            return _fieldDefsMap;
        }

        /// <summary>
        /// Returns FieldDefinition[] . 
        /// If the resolve flag is on, then the field definitions are resolved with respect to their lookup values.
        /// For Lookup fields listing all the values for lookup.
        /// In casde the isHidden flag is true it means that this field definition was added by the field definition from this file.
        /// In such a case in which example is the ContentType field definition.
        /// </summary>

        public FieldDefinition[] getFieldsDefinition(bool resolve)
        {
            // Built once from the content type fields of the list schema, keyed by field name
            // without regard to case.
            if (_fieldDefsMap == null) {
                SharePointListSchemaTable library = _site.getListSchema(getId());


				_fieldDefsMap = new StringClosedDictionary<FieldDefinition>(StringComparer.OrdinalIgnoreCase,
                                                                            SPUtils.getContentTypeFields(library, this, null),
                                                                            fd => fd.getName());
            }
            // If this library received an additional getFieldDefinition call with the resolve == true
            // then the field definitions need to be resolved if the have not been resolved before .
            if (! _resolved && resolve) {
                FieldDefinition[] fldsDef = Coll.getValues(_fieldDefsMap);
                foreach (FieldDefinition fieldDef in fldsDef) {
	                if (!fieldDef.isHidden()) fieldDef.resolve();
                }

                // Even if the user does not require to resolve the additional lookup values fields ,
                // we will automatically add the required additional fields that are configured in the extension file .
                ResolveAdditonalLookupFields();

                _resolved = true;
            }

            return Coll.getValues(_fieldDefsMap);
        }

        private void ResolveAdditonalLookupFields()
        {
            // Cache first: when SPCache already holds segments for this site and library, they are
            // adopted and re-synchronised with the server.
            _mapLookupedValues = SPCache.GetLookupFields(_site, getId());
            if(null == _mapLookupedValues)//no data in cache
            {
                Dictionary<ContentLibrary, List<FieldDefinition>> mapLibraryToQueryFields = new Dictionary<ContentLibrary, List<FieldDefinition>>();
                // Otherwise non-hidden lookup fields are grouped by the library they point to,
                // keeping each distinct values definition once; fields without a target library or
                // values definition are skipped.
                foreach (FieldDefinition fiedDef in Coll.getValues(_fieldDefsMap)) {

                    if (fiedDef.getFieldType() == FieldTypeEnum.Lookup && !fiedDef.isHidden()) {
                        LookupFieldDefinition lookupFieldDef = (LookupFieldDefinition)fiedDef;
                        ContentLibrary libToQuery = lookupFieldDef.getLibraryForLookup();
                        if (libToQuery == null || lookupFieldDef.getValuesDefinition() == null)
                            continue;

                        if (mapLibraryToQueryFields.ContainsKey(libToQuery)) {
                            if (!mapLibraryToQueryFields[libToQuery].Contains(lookupFieldDef.getValuesDefinition()))
                                mapLibraryToQueryFields[libToQuery].Add(lookupFieldDef.getValuesDefinition());
                        } else {
                            List<FieldDefinition> fielesToQuery = new List<FieldDefinition>();
                            fielesToQuery.Add(lookupFieldDef.getValuesDefinition());
                            mapLibraryToQueryFields[libToQuery] = fielesToQuery;
                        }
                    }
                }

                _mapLookupedValues = new Dictionary<string, SPLibrarySegment>();
                // The foreach casts each target library to SPLibrary, and one segment is fetched
                // per target library id before the map is stored in SPCache.
                foreach (SPLibrary libToQuery in mapLibraryToQueryFields.Keys) {
                    if (!_mapLookupedValues.ContainsKey(libToQuery.getId())) {
                        SPLibrarySegment segmentValues = GetLookupedValues(mapLibraryToQueryFields[libToQuery], libToQuery);
                            _mapLookupedValues[libToQuery.getId()] = segmentValues;
                    }
                }
                SPCache.SetLookupFields(_site, getId(), _mapLookupedValues);
            }
            else{
                refreshLookupValues();
            }
        }

        private static SPLibrarySegment GetLookupedValues(List<FieldDefinition> libToQueryFields, SPLibrary libToQuery)
        {
            // make sure that we also get the mandatory fields besides from the defined ones in the Lookup element
            List<string> fieldsList = libToQueryFields.ConvertAll(def => def.getName());
            foreach (string mandatoryField in Properties.Settings.Default.LookupMandatoryFields) {
                FieldDefinition def = libToQueryFields.Find(delegate (FieldDefinition fieldDef) { return CultureUtils.EqualsIgnoreCase(fieldDef.getName(), mandatoryField); });
                if (def == null)
                    fieldsList.Add(mandatoryField);
            }

            SPLibrarySegment segment = libToQuery.GetListItemsFields(fieldsList.ToArray());
            return segment;
        }

        public List<KeyValuePair<FieldValue, string>> getLookupValues(ContentLibrary lib, String field, Predicate<string> filter)
        {
            List<KeyValuePair<FieldValue, string>> fieldValues = new List<KeyValuePair<FieldValue, string>>();
            try {
                // Returns an empty list when the target library was not loaded as a lookup source.
                if (lib == null || _mapLookupedValues == null || !_mapLookupedValues.ContainsKey(lib.getId()))
                    return fieldValues;
                ContentNode[] values = _mapLookupedValues[lib.getId()].GetItems();
                foreach (ContentNode node in values) {
                    // The filter sees each item's id; only items whose field has a value are kept,
                    // paired with the item id.
                    if (filter != null && !filter(node.getId()))
                        continue;

                    FieldValue val = node.getMetadata().getFieldValue(field, true);
                    String fieldVal = String.Empty;
                    if (val != null && val.hasValue())
                        fieldValues.Add(new KeyValuePair<FieldValue, string>(val, node.getId()));
                }

                // Sorted by FieldValue.compareTo. Any exception is logged and whatever was
                // collected before it is returned.
                fieldValues.Sort((x, y) => x.Key.compareTo(y.Key));
            } catch (Exception e) {
                Logger.Warn(e, "Exception in getLookupValues()");
            }
            return fieldValues;
        }

        #region ContentLibrary members
        public FieldDefinition getFieldDefinition(string fieldName)
        {
            return getFieldDefinition(fieldName, true);
        }

        public FieldDefinition getFieldDefinition(string fieldName, bool resolve)
        {
            // Builds the map if needed without the full resolution pass, then resolves only the
            // requested field when asked.
            FieldDefinition res = getFieldDefMap(true, false)[fieldName];
            if (resolve && res != null)
                res.resolve();
            return res;
        }

        public FieldDefinition getNIFieldDefinition(string fieldName)
        {
            // Never triggers loading: returns null while the field map has not been built,
            // otherwise the unresolved definition.
            if (getFieldDefMap(false, false) == null)
                return null;

            return getFieldDefinition(fieldName, false);
        }

        public FieldDefinition getFieldDefinitionById(string fieldId)
        {
            FieldDefinition[] fieldDefList = getFieldsDefinition();
            foreach (FieldDefinition curFieldDef in fieldDefList) {
                // Ids are normalised on both sides and compared case-insensitively; the first
                // match wins, and null means no match.
                if (CultureUtils.EqualsIgnoreCase(SPFieldDefinition.normalizeId(curFieldDef.getID()), SPFieldDefinition.normalizeId(fieldId)))
                    return curFieldDef;
            }
            return null;
        }

        private SPBasePermissions getEffectivePermissions() {
            // Returns at once without REST support (EmptyMask) or when a value is already cached.
            if (!_site.SupportsREST || _effectiveBasePermisiions != SPBasePermissions.EmptyMask)
                return _effectiveBasePermisiions;
            try
            {
                UriQueryBuilder endpointLibrary = LibraryRestExt.getEndpoint(this).addPathSegment("effectiveBasePermissions");
                IDictionary<String, Object> permission =
                    ExtJson.getJsonObj(_site.sendJsonGet(endpointLibrary), "EffectiveBasePermissions");

                ulong lo;
                ulong hi;

                // The server splits the 64-bit mask into Low and High halves: Low 5 and High 1
                // give 5 + (1 << 32) = 4,294,967,301. When either half fails to parse, nothing is
                // stored.
                if (ulong.TryParse(ExtJson.getString(permission, "Low"), out lo) &&
                    ulong.TryParse(ExtJson.getString(permission, "High"), out hi))
                    _effectiveBasePermisiions = (SPBasePermissions)(lo + (hi << 32));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed resolving create personal view permissions");
            }

            if (_effectiveBasePermisiions == SPBasePermissions.EmptyMask)
            {
                // create dummy permission so we don't get called again
                _effectiveBasePermisiions = (SPBasePermissions)0x8000000000000000;
            }

            return _effectiveBasePermisiions;
        }

		public void refresh(){
            // Clears the permission and allowed-type caches, resets the views, refreshes taxonomy
            // term sets and clears the schema provider, fully only when configured to reload
            // content types on every refresh.
            _effectiveBasePermisiions = SPBasePermissions.EmptyMask;
			_libAllowedContentTypes = null;
			ResetViews();
            // update Taxonomy Term Sets
            refreshTaxonomyFields();
            _schemaProvider.clear(SPSiteConfiguration.GetContentTypesEveryRefresh.isTrue());
		}

        private void refreshTaxonomyFields()
        {
            // Only taxonomy fields in the already-built map are refreshed.
            FieldDefinition[] viewFields = Coll.getValues(_fieldDefsMap);
            foreach (FieldDefinition fldDef in viewFields)
            {
                if (fldDef is TaxonomyFieldDefinition)
                {
                    ((TaxonomyFieldDefinition)fldDef).refresh();
                }
            }
        }

        internal void ResetSchema() {
            // Heavier than refresh: drops views, the provider cache, the cached lookup values and
            // the field map, so the next field access rebuilds everything from the schema.
            ResetViews();
            _schemaProvider.clear(true);
            ResetLookupValues();
            _fieldDefsMap = null;
            _resolved = false;
        }

        private void ResetLookupValues()
        {
            // Removes the SPCache entry as well, so the lookup values are fetched again and not
            // adopted from the cache.
            SPCache.RemoveLookupFields(_site, getId());
            _mapLookupedValues = null;
        }

        private void ResetViews() {
            if (_viewFactory!=null)
                _viewFactory.reset();
        }
		#endregion

        public SharepointViewDescription[] getViewDescriptions()
        {
            // Views are cached on the connection per list id; on a miss they come from the schema
            // provider, and a null result is not cached.
            SharepointViewDescription[] wsViews = getConnection(false).Lists.GetCachedListViews(getId());
            if (wsViews != null)
                return wsViews;

            wsViews = _schemaProvider.getViewsScheme();
            if (wsViews != null)
                getConnection(false).Lists.SetCachedListViews(getId(), wsViews);
        
            return wsViews;
        }

        #region Changes Protocol
            
            public ContentChanges getChangesForView(SPLibraryView owner, Folder folder, String token, ChangeRefreshType refresh)
            {
                // MaxItemsFetch asks for an unbounded count; other refresh types pass 0.
                int maxCount = (refresh == ChangeRefreshType.MaxItemsFetch) ? int.MaxValue : 0;
                
                SPLibraryViewRequestBuilder builder = new SPLibraryViewRequestBuilder(owner, folder, maxCount);

                // Without a token, or when paging, the provider runs an initial query; otherwise
                // incremental changes are requested from the token.
                if(CultureUtils.isEmpty(token) || refresh == ChangeRefreshType.NextPage)
                    return _schemaProvider.getInitialChanges(builder , token);

                return GetChanges(builder, token);
            }

        internal ContentChanges GetChanges(IRequestBuilder reqBuilder, String token)
        {
            try
            {
                return SPUtils.directGetChanges(reqBuilder, token, true, false);
            }
            catch (SharePointException e)
            {
                // A SOAP fault inside the exception switches this library to the stream API
                // (stored in configuration) and restarts with an initial query without a token.
                if (e.InnerException is System.Web.Services.Protocols.SoapException)
                {
                    // Fallback to pure REST with __metadata and Render as Stream
                    UseRenderAsStreamAPI = true;
                    return _schemaProvider.getInitialChanges(reqBuilder, null);
                }

                throw;
            }
        }

        internal ContentNode[] getListItems(IRequestBuilder reqBuilder)
        {
            return _schemaProvider.getListItems(reqBuilder);
        }
        #endregion

	/// <summary>
	/// Get the ratings info.
	/// </summary>
	/// <returns>Ratings info</returns>        
        public RatedSocialData getRatedSocialData()
        {
            return null;
        }

        public String getWorkFlowSettingsUrl()
        {
            // Settings page URLs are the site URL plus the configured page, with the library id as
            // the List parameter.
            String SettingsUrl = getSite().getUrl() + Properties.Settings.Default.DocLibWorkFlowSettingsPage + "?List=" + getId();
            return SettingsUrl;
        }

        public String getContentApprovalSettingsUrl()
        {
            String SettingsUrl = getSite().getUrl() + Properties.Settings.Default.DocLibVersionHistSettingsPage + "?List=" + getId();
            return SettingsUrl;
        }

        public String getFeedSettingsUrl()
        {
            String SettingsUrl = getSite().getUrl() + Properties.Settings.Default.DocLibRSSSettingsPage + "?List=" + getId();
            return SettingsUrl;
        }

        public String[] getWorkflowIds() {
            List<String> m_workItems = new List<String>(4);
            
            FieldDefinition[] fieldDefs = this.getFieldsDefinition();
            foreach (FieldDefinition fd in fieldDefs) {
                // Collects the display names of all workflow-status fields in definition order.
                if (fd.getFieldType() == FieldTypeEnum.WorkflowStatus) {
                    m_workItems.Add(fd.getDisplayName());
                }
            }
            return m_workItems.ToArray();
        }

        public override String ToString()
        {
            // Falls back to the URL when the library has no name.
            return (getName()!=null)?getName():getUrl();
        }
        
        public override Boolean Equals(Object obj)
        {
            // Libraries are equal when their ids are equal, matching GetHashCode below.
            return obj is SPLibrary && getId().Equals(((SPLibrary)obj).getId());
        }

        public override int GetHashCode()
        {
            return getId().GetHashCode();
        }

		public void refreshLookupValues(){
            // Takes the segments from SPCache and re-synchronises each with the server; when
            // nothing is cached, the field is left null.
            _mapLookupedValues = SPCache.GetLookupFields(_site, getId());
            if (null == _mapLookupedValues)
                return;//i.e. there where no lookup fields

			foreach(SPLibrarySegment segment in _mapLookupedValues.Values){
				segment.SynchServer();
			}
		}
		#endregion
	}		
}
