/*
 * Decides which SharePoint documents show up as mail items, builds a short email summary from .msg
 * uploads, and opens .eml files with the Windows shell, either directly or through .url shortcut
 * files. createViewItem picks a MailViewItem by the document's icon extension. createEmailDetails
 * downloads a small .msg when no upload data is given and maps UploadMsgData into EmailDetails.
 * openDocumentItem follows .url shortcuts through parseUrlFile and then handleQueryParams, checks
 * that the target stays on an allowed site, downloads the file and hands it to ShellExecute. The
 * only shared state is the static logger.
 */
using IKVM.Attributes;
using System;
namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
	public class MailOutlookViewItemHandler : java.lang.Object, com.daltedor.sharepoint.sidebar.plugins.SidebarPluginViewItemHandler
	{
		/// <summary>
		/// Named after this class in the static constructor; records parse and open failures at
		/// SEVERE level.
		/// </summary>
		private static java.util.logging.Logger Log;

		private const string EMAIL = "eml";

		public const string MSG = "msg";

		private const string URL = "url";

		private const string EMAIL_EXT = ".eml";

		private static ikvm.@internal.CallerID callerId;

		[LineNumberTable(new byte[] { 159, 108, 130, 139, 173, 104, 100, 99, 110, 219, 255, 2, 60, 167, 99, 103, 55, 189, 99, 159, 
			7 })]
		private static string parseUrlFile(com.daltedor.sharepoint.view.IDownloadableItem item, string accessUrl)
		{
			string localFile = com.daltedor.sharepoint.sidebar.services.SharepointServices.downloadDocument(item, accessUrl, null, null);
			try
			{
				java.io.BufferedReader bufferedReader = new java.io.BufferedReader(new java.io.FileReader(localFile));
				try
				{
					string line;
					while (null != (line = bufferedReader.readLine()))
					{
						if (!com.daltedor.common.JTextUtil.startsWithIgnoreCase(line, "URL="))
						{
							continue;
						}
						// Skips the four characters of the "URL=" prefix.
						string url = java.lang.String.instancehelper_substring(line, 4);
						return url;
					}
				}
				finally
				{
					bufferedReader.close();
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception ex3 = ex;
				Log.log(java.util.logging.Level.SEVERE, com.daltedor.common.JTextUtil.format("Failed to parse '{0}'", new object[1] { accessUrl }), ex3);
			}
			// This fallback means callers always get a usable string, never null.
			return accessUrl;
		}

		[LineNumberTable(new byte[] { 159, 110, 130, 105, 110, 115 })]
		internal virtual string handleQueryParams(string accessUrl)
		{
			accessUrl = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToUrl.prepareSearchUrlForNavigation(accessUrl);
			if (com.daltedor.common.JTextUtil.containsIgnoreCase(accessUrl, "web=1"))
			{
				return java.lang.String.instancehelper_substring(accessUrl, 0, java.lang.String.instancehelper_indexOf(accessUrl, 63));
			}
			return accessUrl;
		}

		[LineNumberTable(new byte[] { 159, 127, 66, 105, 104, 127, 14, 171 })]
		public virtual com.daltedor.sharepoint.view.ViewItem createViewItem(com.daltedor.contentlibrary.ContentNode node, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration configuration)
		{
			if (node is com.daltedor.contentlibrary.Document)
			{
				com.daltedor.contentlibrary.Document document = (com.daltedor.contentlibrary.Document)node;
				if (null != document.getIcon())
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(document.getIcon(), "eml") || java.lang.String.instancehelper_equalsIgnoreCase(document.getIcon(), "msg"))
					{
						return new com.daltedor.sharepoint.sidebar.mail.view.MailViewItem(document, configuration);
					}
					return null;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[] { 159, 125, 162, 104, 127, 8, 117, 159, 8, 108, 137, 108, 108, 108, 118, 123,
			123, 98, 226, 56, 233, 74 })]
		public virtual com.daltedor.social.EmailDetails createEmailDetails(com.daltedor.sharepoint.view.DocumentItem doc, Obvaro.SDK.IUploadItemData uploadData)
		{
			// Size limit for fetching a .msg on demand, in the units returned by getSize. A
			// 12,000,000 document is not downloaded, so uploadData stays null and the method
			// returns null.
			long maxSize = 10000000L;
			if (uploadData == null && null != doc && doc.getSize() < maxSize && java.lang.String.instancehelper_equalsIgnoreCase("msg", doc.getDocument().getIcon()))
			{
				string localFile = com.daltedor.sharepoint.sidebar.services.SharepointServices.downloadDocument((com.daltedor.sharepoint.view.IDownloadableItem)(object)doc, doc.getAccessUrl(false), null, (org.eclipse.core.runtime.IProgressMonitor)(object)new org.eclipse.core.runtime.NullProgressMonitor());
				// Takes the first upload entry built from the downloaded file. Only an
				// UploadMsgData result yields details below.
				uploadData = (Obvaro.SDK.IUploadItemData)(object)com.daltedor.common.collections.JColl.firstOrDefault(com.daltedor.sharepoint.sidebar.plugins.UploadFileData.createUploadFileData(new string[1] { localFile }, doc.getParentItem(), Obvaro.SDK.UploadMethod.CopyPaste));
			}
			if (uploadData is UploadMsgData)
			{
				UploadMsgData uploadMsgData = (UploadMsgData)(object)uploadData;
				// Null and empty attachment collections both count as no attachments.
				bool hasAttachments = uploadMsgData.get_Attachments() != null && ((global::System.Collections.ICollection)uploadMsgData.get_Attachments()).Count > 0;
				// Recipients in To are split on commas or semicolons. The body is stripped to
				// text, shortened to 180 characters, and then has its newlines removed.
				return new com.daltedor.social.EmailDetails(com.daltedor.common.JTextUtil.nullToEmpty(uploadMsgData.getSubject()), TeamChannelUploader.formatDate(uploadMsgData.getDate()), TeamChannelUploader.formatRecipient(uploadMsgData.getFrom()), TeamChannelUploader.formatRecipients(com.daltedor.common.JTextUtil.splitAndTrim(uploadMsgData.getTo(), "[,;]")), com.daltedor.common.JTextUtil.omitNewlines(com.daltedor.common.JTextUtil.shorten(com.daltedor.common.JTextUtil.stripHtmlToText(uploadMsgData.get_HtmlContent()), 180)), hasAttachments, null, null);
			}
			return null;
		}

		[LineNumberTable(new byte[]
			{
				159, 119, 130, 109, 119, 131, 109, 105, 113, 104, 111, 104, 110, 127, 13, 99,
				127, 10, 131, 110, 163, 108, 110, 138, 104, 114, 159, 10, 162
			})]
		[Throws(new string[] { "java.lang.Throwable" })]
		public virtual bool openDocumentItem(com.daltedor.sharepoint.view.IDownloadableItem item, bool edit, org.eclipse.core.runtime.IProgressMonitor monitor, com.daltedor.sharepoint.sidebar.UIOperationContext uiCtx)
		{
			com.daltedor.contentlibrary.ContentNode contentNode = ((com.daltedor.sharepoint.view.ViewItem)item.getOwner()).getContentNode();
			// Returns early when the OUTLOOK_2007 flag is set, or when the node is not a Document
			// outside an embedded window.
			if ((!(contentNode is com.daltedor.contentlibrary.Document) && !com.daltedor.common.JUIUtil.EMBEDDED_WINDOW) || com.daltedor.common.JUIUtil.OUTLOOK_2007)
			{
				return false;
			}
			string extension = ((com.daltedor.contentlibrary.Document)contentNode).getIcon();
			string accessUrl = item.getAccessUrl(false);
			if (java.lang.String.instancehelper_equalsIgnoreCase("url", extension))
			{
				// The shortcut's own top-level site, captured before accessUrl is replaced by the
				// shortcut target.
				string topLevelSiteURL = com.daltedor.common.JWebUtil.getTopLevelSiteURL(accessUrl);
				accessUrl = handleQueryParams(parseUrlFile(item, accessUrl));
				extension = com.daltedor.common.JFileUtil.getFileExtension(accessUrl);
				string topLevelSiteURL2 = com.daltedor.common.JTextUtil.nullToEmpty(com.daltedor.common.JWebUtil.getTopLevelSiteURL(accessUrl));
				// The target is accepted only if both top-level sites are known and the target
				// extension is eml or msg.
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(topLevelSiteURL2) || com.daltedor.common.JTextUtil.IsNullOrEmpty(topLevelSiteURL) || (!java.lang.String.instancehelper_equalsIgnoreCase("eml", extension) && !java.lang.String.instancehelper_equalsIgnoreCase("msg", extension)))
				{
					return false;
				}
				// The target must be on the same top-level site as the shortcut, or equal the
				// configured social networking server.
				if (!java.lang.String.instancehelper_equalsIgnoreCase(topLevelSiteURL, topLevelSiteURL2) && !java.lang.String.instancehelper_equalsIgnoreCase(topLevelSiteURL2, com.daltedor.common.JTextUtil.nullToEmpty(((com.daltedor.sharepoint.view.ViewItem)item.getOwner()).getConfiguration().getSocialNetworkingServer())))
				{
					return false;
				}
			}
			else if (!java.lang.String.instancehelper_equalsIgnoreCase("eml", extension))
			{
				return false;
			}
			try
			{
				string localFile = com.daltedor.sharepoint.sidebar.services.SharepointServices.downloadDocument(item, accessUrl, null, null);
				if (java.lang.String.instancehelper_equalsIgnoreCase("eml", extension))
				{
					// The downloaded .eml path is replaced by whatever
					// MailHelper.removeSPINPartFromEML returns, and that path is the one opened.
					localFile = MailHelper.removeSPINPartFromEML(localFile);
				}
				long result = com.daltedor.common.win32.Shell32Wrapper.getInstance().ShellExecute(0L, null, localFile, null, null, 5);
				// ShellExecute reports success with values above 32; smaller values are error
				// codes.
				if (result > 32)
				{
					return true;
				}
				return false;
			}
			catch (global::System.Exception ex)
			{
				Log.log(java.util.logging.Level.SEVERE, com.daltedor.common.JTextUtil.format("Failed to open '{0}'", new object[1] { accessUrl }), ex);
			}
			return false;
		}

		public MailOutlookViewItemHandler()
		{
		}

		static MailOutlookViewItemHandler()
		{
			// The logger is created with the caller id from getCallerId.
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<MailOutlookViewItemHandler>.Value.getName(), getCallerId());
		}

		/// <summary>
		/// Lazily creates a single HandlerCallerId and reuses it on later calls.
		/// </summary>
		internal static ikvm.@internal.CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new HandlerCallerId();
			}
			return callerId;
		}

		private sealed class HandlerCallerId : ikvm.@internal.CallerID
		{
			internal HandlerCallerId()
			{
			}
		}
	}
}
