/*
 * Opens SharePoint documents and creates new ones from templates by trying a chain of launch
 * strategies in a fixed order, stopping at the first that succeeds. For an existing item, the
 * private openDocument resolves the URL with getDownloadData. Unless the item forces local
 * opening, it then tries Office web apps, a VBScript launcher, a WebDAV command line and the
 * browser. After those it falls back to shelling a path taken from the full URL, handing the URL
 * to a registered protocol handler, or downloading the file and opening the copy. Creation tries a
 * WebDAV launch with default save-location arguments, then web apps; the only shared state is a
 * lazily written temporary script file.
 */
using System;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.core.runtime;
using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.preferences;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	public class BuiltinOpenDocumentHandler : java.lang.Object
	{
		/// <summary>
		/// Pairs the URL to hand on with whether it must be downloaded first; getDownloadData is
		/// the only place that builds one.
		/// </summary>
		private class DownloadData : java.lang.Object
		{
			internal bool downloadLocally;

			internal string url;

			internal DownloadData(string url, bool downloadLocally)
			{
				this.url = url;
				this.downloadLocally = downloadLocally;
			}
		}

		private static readonly Logger Log = Logger.getLogger(typeof(BuiltinOpenDocumentHandler).FullName);

		/// <summary>
		/// Static, so it is shared by every instance: openByScript creates it on first use, marks
		/// it delete-on-exit and reuses it afterwards.
		/// </summary>
		private static java.io.File _excelVBScriptFile;

		public BuiltinOpenDocumentHandler()
		{
		}

		/// <summary>
		/// createInWebApps runs only when the WebDAV overload returns false, which happens only
		/// when it declines before launching, because it reports true even if the launch throws.
		/// </summary>
		public virtual bool createInExternalEditor(Folder target, string templatePath, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration)
		{
			if (this.openWebDavUrl(target, templatePath, siteConfiguration))
			{
				return true;
			}
			return this.createInWebApps(target, templatePath);
		}

		/// <summary>
		/// Passes edit and newDoc as true, so web apps are checked with the EditWebApps executer;
		/// templatePath is not used here.
		/// </summary>
		public virtual void openNewDocument(DocumentItem newItem, string templatePath, UIOperationContext operationCtx, IProgressMonitor monitor)
		{
			this.openDocument(newItem, true, true, operationCtx, monitor);
		}

		private void openDocument(IDownloadableItem item, bool edit, bool newDoc, UIOperationContext uiCtx, IProgressMonitor monitor)
		{
			LogUtils.LogMethodInfo(BuiltinOpenDocumentHandler.Log, "openDocument", new object[1]
			{
				item.getAccessUrl(false)
			});
			ViewItem owner = item.getOwner();
			string openDocUrl = owner.getString("document.OpenDocumentUrl");
			// Kept as 0 or 1 and tested later, after download, to decide whether the decoded URL
			// is escaped again.
			int allowSpecialChars = owner.getSite().isTrue("site.AllowSpecialCharactersInFileFolderNames") ? 1 : 0;
			DownloadData downloadData = getDownloadData(item.getAccessUrl(false), openDocUrl);
			string docDownloadUrl = downloadData.url;
			string fileExtension = JFileUtil.getFileExtension(docDownloadUrl);
			// An item that forces local opening skips all four remote strategies and goes straight
			// to the shell and download paths below.
			if (!item.forceOpenLocally())
			{
				// Both checks must pass: canOpenInWebApps picks EditWebApps or WebApps by newDoc,
				// while openInWebApps rechecks the extension against WebApps alone.
				if (this.canOpenInWebApps(fileExtension, owner.getLibrary(), owner.getConfiguration(), newDoc) && this.openInWebApps(item, docDownloadUrl))
				{
					return;
				}
				if (this.openByScript(item, docDownloadUrl, uiCtx))
				{
					return;
				}
				if (this.openWebDavUrl(item, docDownloadUrl, owner.getConfiguration(), newDoc))
				{
					return;
				}
				if (this.canOpenInBrowser(item, docDownloadUrl))
				{
					this.openInBrowser(item, docDownloadUrl, openDocUrl);
					return;
				}
			}
			if (JTextUtil.IsNullOrEmpty(openDocUrl) && edit)
			{
				string fullUrl = item.getFullUrl();
				int colonIndex = fullUrl.IndexOf(':');
				string filePath = fullUrl.Substring(colonIndex + 1).Replace('/', '\\');
				Shell32Wrapper instance = Shell32Wrapper.getInstance();
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute: filePath = " + filePath);
				long editResult = instance.ShellExecute(0L, null, filePath, null, null, 5);
				// Values above 32, and zero, count as success; 5 and 31 become the access-denied
				// and no-application messages, and any other value is thrown with the raw code.
				if (editResult > 32L || editResult == 0L)
				{
					return;
				}
				switch (editResult)
				{
				case 5:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(JTextUtil.format(SideBarMessages.FailedToEditAccessDeny, new object[1]
					{
						filePath
					}));
				case 31:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(CommonMessages.OpenNoApplication);
				default:
				{
					string message = "ShellExecute returned " + editResult;
					throw new Throwable(message);
				}
				}
			}
			// False only when getDownloadData switched to a registered protocol handler, so the
			// OpenDocumentUrl goes to the shell and nothing is downloaded.
			if (!downloadData.downloadLocally)
			{
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute.executeUrl docDownloadUrl = " + docDownloadUrl);
				ShellExecute.executeUrl(docDownloadUrl, null, null);
				return;
			}
			// The URL is decoded before download and re-escaped only on sites that allow special
			// characters in names.
			string decodedUrl = JFileUtil.decodeUrl(docDownloadUrl);
			if (allowSpecialChars != 0)
			{
				decodedUrl = WebHelpers.escapeSpecialCharacters(decodedUrl);
			}
			string localPath = SharepointServices.downloadDocument(item, decodedUrl, null, monitor);
			int openMsgUsingObvaro = (com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getBooleanProperty("OpenMSGUsingObvaro", true) ? 1 : 0);
			// Saved .msg files go to Outlook only inside the embedded window. The
			// OpenMSGUsingObvaro setting defaults to on.
			if (openMsgUsingObvaro != 0 && JUIUtil.EMBEDDED_WINDOW && localPath.EndsWith(".msg", StringComparison.Ordinal))
			{
				WindowsMessageListener.sendMessageToOutlookApp("OpenFromSharePoint", new object[1]
				{
					localPath
				});
			}
			else
			{
				// Document links are shown in the browser even though the download above has
				// already run; the downloaded copy is not opened.
				if (this.isDocumentLinkItem(item))
				{
					this.openInBrowser(item, docDownloadUrl, openDocUrl);
					return;
				}
				java.io.File file = new java.io.File(localPath);
				Shell32Wrapper instance2 = Shell32Wrapper.getInstance();
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute: filePath = " + localPath);
				// Same result handling as the edit path above, applied to the downloaded local
				// path.
				long openResult = instance2.ShellExecute(0L, null, localPath, null, null, 5);
				if (openResult > 32L || openResult == 0L)
				{
					return;
				}
				switch (openResult)
				{
				case 5:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(JTextUtil.format(SideBarMessages.FailedToEditAccessDeny, new object[1]
					{
						localPath
					}));
				case 31:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(CommonMessages.OpenNoApplication);
				default:
				{
					string message2 = "ShellExecute returned " + openResult;
					throw new Throwable(message2);
				}
				}
			}
		}

		/// <summary>
		/// Defaults to the given URL with local download. It switches to openDocUrl only when that
		/// parses as a URI, its scheme is registered, and the preference
		/// "dontUseProtocolHandler_&lt;scheme&gt;" is not "true". For a scheme whose preference is
		/// "true", useProtocolHandler is false and the download path stays. A malformed URI is
		/// logged and the default is kept.
		/// </summary>
		private DownloadData getDownloadData(string downloadUrl, string openDocUrl)
		{
			string url = downloadUrl;
			bool downloadLocally = true;
			if (JTextUtil.notEmpty(openDocUrl))
			{
				try
				{
					BuiltinOpenDocumentHandler.Log.fine("openDocUrl=" + openDocUrl);
					java.net.URI uri = new java.net.URI(openDocUrl);
					string preference = Preferences.getString("dontUseProtocolHandler_" + uri.getScheme());
					bool useProtocolHandler = true;
					if (JTextUtil.notEmpty(preference))
					{
						useProtocolHandler = !java.lang.Boolean.parseBoolean(preference);
					}
					BuiltinOpenDocumentHandler.Log.fine("bUseProtolHandler=" + (useProtocolHandler ? "true" : "false"));
					if (useProtocolHandler && JRegUtil.IsUrlProtocolRegistered(uri.getScheme()))
					{
						BuiltinOpenDocumentHandler.Log.fine("IsUrlProtocolRegistered true");
						downloadLocally = false;
						url = openDocUrl;
					}
				}
				catch (java.net.URISyntaxException ex)
				{
					BuiltinOpenDocumentHandler.Log.log(Level.SEVERE, "", ex);
				}
			}
			return new DownloadData(url, downloadLocally);
		}

		/// <summary>
		/// Needs the enterprise-content flag, the configuration's web-apps flag, and extension
		/// support for EditWebApps when creating or WebApps when opening.
		/// </summary>
		private bool canOpenInWebApps(string fileExtension, ContentLibrary contentLibrary, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, bool newDoc)
		{
			if (JUIUtil.showEnterpriseContent() && this.isWebAppsEnabled(contentLibrary, config))
			{
				ShellExecuter shellExecuter = ((!newDoc) ? ShellExecuter.WebApps : ShellExecuter.EditWebApps);
				if (SideBarViewPart.supportsExecuter(fileExtension, shellExecuter))
				{
					return true;
				}
			}
			return false;
		}

		private bool openInWebApps(IDownloadableItem item, string docDownloadUrl)
		{
			if (!SideBarViewPart.supportsExecuter(JFileUtil.getFileExtension(docDownloadUrl), ShellExecuter.WebApps))
			{
				return false;
			}
			return WebAppsOpenDocumentHandler.open(item, docDownloadUrl);
		}

		/// <summary>
		/// Returns false, letting the chain continue, unless the extension supports the Script
		/// executer, the site supports WebDAV and OpenFilesUsingScript is set, which defaults to
		/// off. Any exception while launching also returns false.
		/// </summary>
		private bool openByScript(IDownloadableItem item, string docDownloadUrl, UIOperationContext uiCtx)
		{
			string fileExtension = JFileUtil.getFileExtension(docDownloadUrl);
			bool supportsScript = SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.Script);
			if (!supportsScript || !item.getOwner().getSite().isTrue("site.SupportsWebdav"))
			{
				return false;
			}
			bool booleanProperty = com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getBooleanProperty("OpenFilesUsingScript", false);
			if (!booleanProperty)
			{
				return false;
			}
			try
			{
				string url = item.getFullUrl();
				if (item is DocumentItem && ((DocumentItem)item).isTrue("document.IsDocumentLink"))
				{
					if (JTextUtil.IsNullOrEmpty(docDownloadUrl))
					{
						return false;
					}
					url = docDownloadUrl;
				}
				// Only spaces are encoded here, unlike the WebDAV path, which also encodes double
				// quotes.
				string encodedUrl = url.Replace(" ", "%20");
				if (_excelVBScriptFile == null)
				{
					// The script is copied from the bundled "/excel.vbs" resource once per process
					// and reused by later calls.
					_excelVBScriptFile = java.io.File.createTempFile("excel", ".vbs");
					JFileUtil.deleteOnExit(_excelVBScriptFile);
					JFileUtil.writeAndCloseStreamToFile(_excelVBScriptFile, this.getClass().getResourceAsStream("/excel.vbs"));
				}
				java.io.File file = java.io.File.createTempFile("tempUrl", ".tmp");
				JFileUtil.deleteOnExit(file);
				// Looking up the dummy name "test.<ext>" yields the application associated with
				// the extension, without needing a real file.
				string executable = Shell32Wrapper.getInstance().FindExecutable("test." + fileExtension, null);
				// The temp file holds two UTF-16 lines, the executable then the URL, and its
				// quoted path is the script's only argument.
				OutputStreamWriter outputStreamWriter = new OutputStreamWriter(new FileOutputStream(file), "UTF-16");
				outputStreamWriter.write(executable + JTextUtil.NewLine + encodedUrl);
				outputStreamWriter.close();
				string scriptPath = JTextUtil.quote(_excelVBScriptFile.getPath());
				string urlFilePath = JTextUtil.quote(file.getPath());
				string cmdLine = "wscript //E:vbscript " + scriptPath + " " + urlFilePath;
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "Runtime.exec cmdLine=" + cmdLine + "," + docDownloadUrl);
				// The view's widgets are re-enabled before the call blocks on waitFor.
				uiCtx.getViewPart().enableUIWidgets(true);
				Process process = Runtime.getRuntime().exec(cmdLine);
				// Success depends only on the script's exit code being 0.
				if (process.waitFor() == 0)
				{
					return true;
				}
				return false;
			}
			catch (System.Exception ex)
			{
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "Exception: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Declines when the site lacks WebDAV, the extension lacks the WebDav executer, the file
		/// is a PDF the behavior excludes, office docs are set to download, or no executable is
		/// associated. Otherwise it launches and returns true.
		/// </summary>
		private bool openWebDavUrl(IDownloadableItem item, string docDownloadUrl, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig, bool newDoc)
		{
			if (!item.getOwner().getSite().isTrue("site.SupportsWebdav"))
			{
				return false;
			}
			string fileExtension = JFileUtil.getFileExtension(docDownloadUrl);
			if (!SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.WebDav))
			{
				return false;
			}
			OpenWebdavBehavior openWebdavBehavior = ExtensionsHelper.getConfigurationProvider().getOpenWebdavBehavior();
			bool isPdf = fileExtension.Equals("pdf", StringComparison.OrdinalIgnoreCase);
			if (isPdf && !openWebdavBehavior.openPDFWithWebDav())
			{
				return false;
			}
			bool downloadOfficeDocs = openWebdavBehavior.downloadOfficeDocs();
			if (downloadOfficeDocs)
			{
				return false;
			}
			string executable = DocumentAssociations.FindExecutable(docDownloadUrl);
			if (JTextUtil.IsNullOrEmpty(executable))
			{
				return false;
			}
			new LaunchParams();
			string url = item.getFullUrl();
			// Document links open their download URL instead of the full URL, and an empty
			// download URL declines.
			if (item is DocumentItem && ((DocumentItem)item).isTrue("document.IsDocumentLink"))
			{
				if (JTextUtil.IsNullOrEmpty(docDownloadUrl))
				{
					return false;
				}
				url = docDownloadUrl;
			}
			if (item.getOwner().getContentNode() != null && item.getOwner().getContentNode().getSite() != null && item.getOwner().getContentNode().getSite().isTrue("site.AllowSpecialCharactersInFileFolderNames"))
			{
				url = WebHelpers.escapeSpecialCharacters(url);
			}
			// Spaces and double quotes are percent-encoded so the added quotes stay balanced, e.g.
			// My "A".docx becomes My%20%22A%22.docx.
			url = url.Replace(" ", "%20").Replace("\"", "%22");
			string quotedUrl = JTextUtil.quote(url);
			BuiltinOpenDocumentHandler.Log.log(Level.FINE, JTextUtil.format("Executing command line '{0} {1}'", new object[2]
			{
				executable,
				quotedUrl
			}));
			this.openDocument(executable, quotedUrl);
			return true;
		}

		private bool canOpenInBrowser(IDownloadableItem item, string docDownloadUrl)
		{
			string fileExtension = JFileUtil.getFileExtension(docDownloadUrl);
			return SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.Browser);
		}

		private bool openInBrowser(IDownloadableItem item, string docDownloadUrl, string docWebUrl)
		{
			// Uses the OpenDocumentUrl only when the item is IPropertiesBase with
			// ForceOpenDocumentUrl set; otherwise it uses getAccessUrl(true).
			string url = ((!(item is IPropertiesBase) || !((IPropertiesBase)item).isTrue("document.ForceOpenDocumentUrl")) ? item.getAccessUrl(true) : docWebUrl);
			WebUtils.browseTo(url, item.getName(), BuiltinOpenDocumentHandler.Log);
			return true;
		}

		private bool isDocumentLinkItem(IDownloadableItem item)
		{
			if (item.getOwner() != null && item.getOwner().getContentNode() != null && item.getOwner().getContentNode().isTrue("document.IsDocumentLink"))
			{
				return true;
			}
			return false;
		}

		private string getWebDavUrl(Folder targetFolder, string templateUrl, string cmdLine)
		{
			string fileExtension = JFileUtil.getFileExtension(templateUrl);
			DocumentGroup extensionsGroup = LaunchParams.getExtensionsGroup(fileExtension);
			if (extensionsGroup == DocumentGroup.Word && JTextUtil.containsIgnoreCase(cmdLine, "winword"))
			{
				string folderUrl = ((ContentNode)targetFolder).getAccessUrl().Replace(" ", "%20").Replace("&", "%26").Replace("\"", "%22");
				return JTextUtil.format("/f \"defaultsavelocation=0_{0}={1}\" \"{2}\"", new object[3]
				{
					java.lang.Integer.valueOf(folderUrl.Length),
					folderUrl,
					templateUrl
				});
			}
			if (extensionsGroup == DocumentGroup.Excel && JTextUtil.containsIgnoreCase(cmdLine, "excel"))
			{
				string folderUrl = ((ContentNode)targetFolder).getAccessUrl().Replace(" ", "%20").Replace("&", "%26").Replace("\"", "%22");
				return JTextUtil.format("/n \"defaultsavelocation=1_{0}={1}\" \"{2}\"", new object[3]
				{
					java.lang.Integer.valueOf(folderUrl.Length),
					folderUrl,
					templateUrl
				});
			}
			if (extensionsGroup == DocumentGroup.PowerPoint && JTextUtil.containsIgnoreCase(cmdLine, "powerpnt"))
			{
				string folderUrl = ((ContentNode)targetFolder).getAccessUrl().Replace(" ", "%20").Replace("&", "%26").Replace("\"", "%22");
				return JTextUtil.format("/n \"defaultsavelocation=2_{0}={1}\" \"{2}\"", new object[3]
				{
					java.lang.Integer.valueOf(folderUrl.Length),
					folderUrl,
					templateUrl
				});
			}
			// Any other case returns the template URL alone, unquoted, with spaces and ampersands
			// encoded.
			return templateUrl.Replace(" ", "%20").Replace("&", "%26");
		}

		/// <summary>
		/// An executable ending in rmarouter.exe gets the URL wrapped in verb and file elements;
		/// every other executable receives the URL unchanged. The handle from shellExecuteEx is
		/// then passed to ProcessTerminationHandler.
		/// </summary>
		private void openDocument(string cmdLine, string webDavUrl)
		{
			long startupProcessInfo = -1L;
			if (JTextUtil.endsWithIgnoreCase(cmdLine, "rmarouter.exe"))
			{
				string routerArgs = java.lang.String.format("<verb v=\"Open\"/> <file v=%s/> <alwaysie v=\"n\"/>", new object[1]
				{
					webDavUrl.Trim()
				});
				startupProcessInfo = this.shellExecuteEx(cmdLine, routerArgs);
			}
			else
			{
				startupProcessInfo = this.shellExecuteEx(cmdLine, webDavUrl);
			}
			ProcessTerminationHandler.waitForProcess(startupProcessInfo);
		}

		/// <summary>
		/// Declines when the extension lacks the WebDav executer, or when WebDAV creation is off
		/// and web apps can create the file. Once past that check, launch exceptions are swallowed
		/// and the method still returns true.
		/// </summary>
		private bool openWebDavUrl(Folder target, string templatePath, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig)
		{
			string fileExtension = JFileUtil.getFileExtension(templatePath);
			if (!SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.WebDav) || (!ExtensionsHelper.getConfigurationProvider().getGlobalSitesConfiguration().createOfficeDocsWithWebDav() && this.canOpenInWebApps(fileExtension, ((ContentNode)target).getLibrary(), siteConfig, true)))
			{
				return false;
			}
			try
			{
				string cmdLine = DocumentAssociations.FindExecutable(templatePath);
				if (JTextUtil.IsNullOrEmpty(cmdLine))
				{
					return false;
				}
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute cmdLine=" + cmdLine + "," + templatePath);
				string webDavUrl = this.getWebDavUrl(target, templatePath, cmdLine);
				this.openDocument(cmdLine, webDavUrl);
			}
			catch (System.Exception)
			{
			}
			return true;
		}

		private bool createInWebApps(Folder target, string templatePath)
		{
			if (!SideBarViewPart.supportsExecuter(JFileUtil.getFileExtension(templatePath), ShellExecuter.WebApps))
			{
				return false;
			}
			return WebAppsOpenDocumentHandler.create(target, templatePath);
		}

		/// <summary>
		/// Only the configuration's flag decides; the library argument is not consulted.
		/// </summary>
		private bool isWebAppsEnabled(ContentLibrary contentLibrary, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			return config.getOpenInWebApps();
		}

		private long shellExecuteEx(string cmdLine, string webDavUrl)
		{
			Shell32Wrapper instance = Shell32Wrapper.getInstance();
			// A negative result throws; zero and positive values are returned as the handle.
			long processHandle = instance.ShellExecuteEx(0L, null, cmdLine, webDavUrl, null, 5, true);
			if (processHandle < 0L)
			{
				throw new Throwable("ShellExecuteEx failed");
			}
			return processHandle;
		}

		/// <summary>
		/// Entry point for existing items: newDoc is false, so web apps are checked with the
		/// WebApps executer.
		/// </summary>
		public virtual void openDocument(IDownloadableItem item, bool edit, UIOperationContext uiCtx, IProgressMonitor monitor)
		{
			this.openDocument(item, edit, false, uiCtx, monitor);
		}
	}
}
