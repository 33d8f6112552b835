/*
 * Uploads or replaces a file in a SharePoint library through FrontPageHelper and then returns the
 * resulting Document. The transport is chosen by site version, stream size and site flags: REST,
 * WebDAV or a plain put. Before an upload, updateLibraryLastToken may store a change token in
 * _libraryToken. After the put, getByLastUpdates reads changes since that token, and then lookup
 * by unique id and by name serve as fallbacks. A new instance should be used per parent folder and
 * content type, because these are fixed at construction.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.sharepoint.services.frontpage;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.IO;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint.Utils {
	class SPFileHttpTransferOperations : FileHttpTransferOperations {
		readonly FrontPageHelper _fpHelper;
		readonly SPLibrary _library;
		readonly Folder _parentFolder;
		readonly string _contentTypeId;
		const string VIDEO_RENDITION_CT = "0x0101009148F5A04DDD49CBA7127AADA5FB792B00291D173ECE694D56B19D111489C4369D";
		const string VIDEO_FILES_PATTERN = "*.*";
		string _libraryToken;
		bool _isVideoRenditionContentType;

		internal SPFileHttpTransferOperations(SPLibrary library, Folder parentFolder, ContentType contentType) {
			_library = library;
			_fpHelper = library.getFrontPageHelper();
			_parentFolder = parentFolder;
			_contentTypeId = contentType != null ? contentType.getID() : null;
			// The flag is set only when the content type ID starts with the given prefix and the
			// site is an SPSite reporting SharePoint 2013 or later.
			_isVideoRenditionContentType = _contentTypeId != null && _contentTypeId.StartsWith(VIDEO_RENDITION_CT) && _library.getSite() is SPSite && (_library.getSite() as SPSite).IsSharePoint2013OrLater;
		}

		FrontPageStatus putDocument(string relativeFileUrl, Stream stream, bool overwrite) {
			var site = _parentFolder.getSite();
			// Reading stream.Length requires a seekable stream. Large uploads to SharePoint 2019
			// or later go through REST and skip the branches below.
			if (site is SPSite && (site as SPSite).IsSharePoint2019OrLater && stream.Length > WebHelpers.getUploadBufferLimit())
				return _fpHelper.RESTUploadDocument(site.getUrl().TrimEnd('/'), (site as SPSite).SitePrefix, relativeFileUrl, stream, overwrite, ContentNodePathHelper.allowSpecialCharacters(_parentFolder));
			if (!overwrite && _contentTypeId != null && site.isTrue("site.HandleContentTypeDefaults")) {
				// For new files, an empty WebDAV put with the content type ID creates the item
				// first, so the content put that follows has to overwrite it.
				_fpHelper.WebDavPutDocument(relativeFileUrl, null, _contentTypeId, false);
				overwrite = true;
			}
			// When plain PUT is disabled, WebDAV carries the content. It forces overwrite when
			// special characters are allowed in the folder.
			if (site.isTrue("site.PutHttpMethodDisabled")) {
				if (!overwrite && ContentNodePathHelper.allowSpecialCharacters(_parentFolder))
					overwrite = true;
				return _fpHelper.WebDavPutDocument(relativeFileUrl, stream, null, overwrite);
			}
			return _fpHelper.PutDocument(relativeFileUrl, stream, overwrite, ContentNodePathHelper.allowSpecialCharacters(_parentFolder));
		}

		public Document UploadDocument(string relativeFileUrl, Stream stream) {
			// The change token must be captured before the put, or the new file would fall outside
			// the changes read afterwards.
			updateLibraryLastToken(relativeFileUrl);
			FrontPageStatus updateStatus = putDocument(relativeFileUrl, stream, false);
			if (updateStatus.IsError)
				throw new ContentLibraryException(updateStatus.getMessage());
			// Lookups run from most to least specific, and the first non-null result wins.
			return getByLastUpdates(updateStatus.DocumentUniqueID)
					?? getByUniqueId(updateStatus.DocumentUniqueID)
					?? getByDocumentName(updateStatus.DocumentName);
		}

		public Document UpdateDocument(Document doc, Stream stream, string changeComment) {
			FrontPageStatus updateStatus = putDocument(doc.getPath(), stream, true);
			if (updateStatus.IsError)
				throw new ContentLibraryException(updateStatus.getMessage());
			return _library.getRefreshedContentNode(doc) as Document;
		}
		void updateLibraryLastToken(string relativeFileUrl) {
			// The video-rendition pattern "*.*" always refreshes the token. Otherwise the site
			// setting decides, and a non-matching file keeps whatever token an earlier call
			// stored.
			string pattern = _isVideoRenditionContentType ? VIDEO_FILES_PATTERN : _library.getSite().getString("site.UseLastUpdatesForUpload");
			if (!com.daltedor.utils.Utils.matchFileExt(pattern, relativeFileUrl))
				return;
			_libraryToken = TokenUpdateRequestBuilder.getRefreshedChangeToken(_library);
		}

		Document getByUniqueId(string uniqueId) {
			try {
				if (CultureUtils.NotEmpty(uniqueId))
					return SPUtils.getDocumentByUniqueId(_library, _parentFolder, uniqueId);
			} catch { }
			return null;
		}

		Document getByDocumentName(string name) {
			// Keeps the part after the last slash: "Docs/sub/a.txt" gives "a.txt", and a name
			// without a slash is used whole.
			int index = name.LastIndexOf('/');
			name = name.Substring(index + 1);
			return _parentFolder.getDocument(name);
		}

		Document getByLastUpdates(string uniqueId) {
			if (string.IsNullOrEmpty(_libraryToken))
				return null;
			try {
				// The rendition flag is passed as the builder's recursive flag.
				var reqBuilder = new UploadRequestBuilder(_parentFolder, _isVideoRenditionContentType);
				var changes = SPUtils.directGetChanges(reqBuilder, _libraryToken, false, false);
				foreach (var change in changes.getUpdatedNodes()) {
					if (change is SPDocument && CultureUtils.EqualsIgnoreCase(uniqueId, getUniqueId(change as SPDocument)))
						return change as Document;
				}
			} catch (System.Exception exc) {
				Logger.Error(exc, "getByLastUpdates failed.");
			}
			return null;
		}

		string getUniqueId(SPDocument doc) {
			var value = doc.getMetadata().getFieldValue("UniqueId", true);
			if (value != null && value.hasValue()) {
				// The first lookup entry holds the id; the braces are trimmed so "{1234}" compares
				// equal to "1234".
				string uniqueId = ((LookupValue)value).getValue()[0] as string;
				return uniqueId.Trim('{', '}');
			}
			return null;
		}

		class UploadRequestBuilder : SPLibraryRequestBuilder {
			public UploadRequestBuilder(Folder folder, bool isRecursive)
				: base(folder, isRecursive) { }
			/// <summary>
			/// Adds a UniqueId FieldRef to the ViewFields of the first node, so changed items carry
			/// the value that getUniqueId reads.
			/// </summary>
			override public XmlNode[] GetFieldsNodes(bool forStreamRender) {
				var fieldNodes = base.GetFieldsNodes(forStreamRender);
				var viewFields = fieldNodes[0].SelectSingleNode("ViewFields");
				var el = viewFields.OwnerDocument.CreateElement("FieldRef");
				el.SetAttribute("Name", "UniqueId");
				viewFields.AppendChild(el);
				return fieldNodes;
			}
		}
	}
}
