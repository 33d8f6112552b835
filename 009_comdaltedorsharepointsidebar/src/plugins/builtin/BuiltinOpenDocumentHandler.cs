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
	/// <summary>
	/// Opens a sidebar document or creates one from a template. Routes are tried in a fixed order,
	/// and the first one that succeeds ends the call.
	/// </summary>
	public class BuiltinOpenDocumentHandler : java.lang.Object
	{
		/// <summary>
		/// Holds the URL to open and whether it must be downloaded first. When downloadLocally is
		/// false, the URL goes straight to a registered protocol handler.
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
		/// Extracted once per process and shared by every instance. It is removed when the process
		/// exits.
		/// </summary>
		private static java.io.File _excelVBScriptFile;

		public BuiltinOpenDocumentHandler()
		{
		}

		/// <summary>
		/// Tries the desktop editor over WebDAV first. Online editing is used only when that route
		/// declines.
		/// </summary>
		public virtual bool createInExternalEditor(Folder target, string templatePath, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration)
		{
			if (this.openWebDavUrl(target, templatePath, siteConfiguration))
			{
				return true;
			}
			return this.createInWebApps(target, templatePath);
		}

		public virtual void openNewDocument(DocumentItem newItem, string templatePath, UIOperationContext operationCtx, IProgressMonitor monitor)
		{
			this.openDocument(newItem, true, true, operationCtx, monitor);
		}

		/// <summary>
		/// Order matters: web apps, then script, then WebDAV, then browser. forceOpenLocally skips
		/// all four and goes straight to the local-open path below.
		/// </summary>
		private void openDocument(IDownloadableItem item, bool edit, bool newDoc, UIOperationContext uiCtx, IProgressMonitor monitor)
		{
			int num = newDoc ? 1 : 0;
			int num2 = edit ? 1 : 0;
			LogUtils.LogMethodInfo(BuiltinOpenDocumentHandler.Log, "openDocument", new object[1]
			{
				item.getAccessUrl(false)
			});
			ViewItem owner = item.getOwner();
			string @string = owner.getString("document.OpenDocumentUrl");
			int num3 = owner.getSite().isTrue("site.AllowSpecialCharactersInFileFolderNames") ? 1 : 0;
			DownloadData downloadData = getDownloadData(item.getAccessUrl(false), @string);
			string text = downloadData.url;
			string fileExtension = JFileUtil.getFileExtension(text);
			if (!item.forceOpenLocally())
			{
				if (this.canOpenInWebApps(fileExtension, owner.getLibrary(), owner.getConfiguration(), (num != 0)) && this.openInWebApps(item, text))
				{
					return;
				}
				if (this.openByScript(item, text, uiCtx))
				{
					return;
				}
				if (this.openWebDavUrl(item, text, owner.getConfiguration(), (num != 0)))
				{
					return;
				}
				if (this.canOpenInBrowser(item, text))
				{
					this.openInBrowser(item, text, @string);
					return;
				}
			}
			if (JTextUtil.IsNullOrEmpty(@string) && num2 != 0)
			{
				string fullUrl = item.getFullUrl();
				int num4 = fullUrl.IndexOf(':');
				string text2 = fullUrl.Substring(num4 + 1).Replace('/', '\\');
				Shell32Wrapper instance = Shell32Wrapper.getInstance();
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute: filePath = " + text2);
				long num5 = instance.ShellExecute(0L, null, text2, null, null, 5);
				// ShellExecute reports success with values above 32. Zero is also returned from
				// here without an error. 5 and 31 are the access-denied and no-association codes,
				// mapped to user messages.
				if (num5 > 32L || num5 == 0L)
				{
					return;
				}
				switch (num5)
				{
				case 5:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(JTextUtil.format(SideBarMessages.FailedToEditAccessDeny, new object[1]
					{
						text2
					}));
				case 31:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(CommonMessages.OpenNoApplication);
				default:
				{
					string message = "ShellExecute returned " + num5;
					throw new Throwable(message);
				}
				}
			}
			if (!downloadData.downloadLocally)
			{
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute.executeUrl docDownloadUrl = " + text);
				ShellExecute.executeUrl(text, null, null);
				return;
			}
			// The URL is decoded before download. Sites that allow special characters in names get
			// them re-escaped afterwards.
			string text3 = JFileUtil.decodeUrl(text);
			if (num3 != 0)
			{
				text3 = WebHelpers.escapeSpecialCharacters(text3);
			}
			string text4 = SharepointServices.downloadDocument(item, text3, null, monitor);
			int num6 = (com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getBooleanProperty("OpenMSGUsingObvaro", true) ? 1 : 0);
			// Saved .msg files go to Outlook only inside the embedded window. The
			// OpenMSGUsingObvaro setting defaults to on.
			if (num6 != 0 && JUIUtil.EMBEDDED_WINDOW && text4.EndsWith(".msg", StringComparison.Ordinal))
			{
				WindowsMessageListener.sendMessageToOutlookApp("OpenFromSharePoint", new object[1]
				{
					text4
				});
			}
			else
			{
				// Document links are downloaded, but then shown in the browser rather than
				// executed.
				if (this.isDocumentLinkItem(item))
				{
					this.openInBrowser(item, text, @string);
					return;
				}
				java.io.File file = new java.io.File(text4);
				Shell32Wrapper instance2 = Shell32Wrapper.getInstance();
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute: filePath = " + text4);
				long num7 = instance2.ShellExecute(0L, null, text4, null, null, 5);
				if (num7 > 32L || num7 == 0L)
				{
					return;
				}
				switch (num7)
				{
				case 5:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(JTextUtil.format(SideBarMessages.FailedToEditAccessDeny, new object[1]
					{
						text4
					}));
				case 31:
					throw new com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException(CommonMessages.OpenNoApplication);
				default:
				{
					string message2 = "ShellExecute returned " + num7;
					throw new Throwable(message2);
				}
				}
			}
		}

		/// <summary>
		/// Falls back to downloading downloadUrl when openDocUrl is empty, when it fails to parse,
		/// or when its scheme has no registered handler. A "dontUseProtocolHandler_&lt;scheme&gt;"
		/// preference of true also forces the download.
		/// </summary>
		private DownloadData getDownloadData(string downloadUrl, string openDocUrl)
		{
			string text = downloadUrl;
			bool downloadLocally = true;
			if (JTextUtil.notEmpty(openDocUrl))
			{
				try
				{
					BuiltinOpenDocumentHandler.Log.fine("openDocUrl=" + openDocUrl);
					java.net.URI uRI = new java.net.URI(openDocUrl);
					string @string = Preferences.getString("dontUseProtocolHandler_" + uRI.getScheme());
					bool flag = true;
					if (JTextUtil.notEmpty(@string))
					{
						flag = !java.lang.Boolean.parseBoolean(@string);
					}
					BuiltinOpenDocumentHandler.Log.fine("bUseProtolHandler=" + (flag ? "true" : "false"));
					if (flag && JRegUtil.IsUrlProtocolRegistered(uRI.getScheme()))
					{
						BuiltinOpenDocumentHandler.Log.fine("IsUrlProtocolRegistered true");
						downloadLocally = false;
						text = openDocUrl;
					}
				}
				catch (java.net.URISyntaxException ex)
				{
					BuiltinOpenDocumentHandler.Log.log(Level.SEVERE, "", ex);
				}
			}
			return new DownloadData(text, downloadLocally);
		}

		/// <summary>
		/// New documents are checked against EditWebApps, existing ones against WebApps. Because
		/// openInWebApps always re-checks WebApps, an extension supported only by EditWebApps falls
		/// through to the next route.
		/// </summary>
		private bool canOpenInWebApps(string fileExtension, ContentLibrary contentLibrary, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, bool newDoc)
		{
			int num = newDoc ? 1 : 0;
			if (JUIUtil.showEnterpriseContent() && this.isWebAppsEnabled(contentLibrary, config))
			{
				ShellExecuter shellExecuter = ((num == 0) ? ShellExecuter.WebApps : ShellExecuter.EditWebApps);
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
		/// Needs Script support for the extension, a WebDAV site, and OpenFilesUsingScript, which
		/// defaults to off. Any exception yields false, so the caller moves on to the next route.
		/// </summary>
		private bool openByScript(IDownloadableItem item, string docDownloadUrl, UIOperationContext uiCtx)
		{
			string fileExtension = JFileUtil.getFileExtension(docDownloadUrl);
			bool flag = SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.Script);
			if (!flag || !item.getOwner().getSite().isTrue("site.SupportsWebdav"))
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
				string text = item.getFullUrl();
				if (item is DocumentItem && ((DocumentItem)item).isTrue("document.IsDocumentLink"))
				{
					if (JTextUtil.IsNullOrEmpty(docDownloadUrl))
					{
						return false;
					}
					text = docDownloadUrl;
				}
				// The temp file holds two lines in UTF-16: the associated executable, then the URL
				// with its spaces encoded.
				string text2 = text.Replace(" ", "%20");
				if (_excelVBScriptFile == null)
				{
					_excelVBScriptFile = java.io.File.createTempFile("excel", ".vbs");
					JFileUtil.deleteOnExit(_excelVBScriptFile);
					JFileUtil.writeAndCloseStreamToFile(_excelVBScriptFile, this.getClass().getResourceAsStream("/excel.vbs"));
				}
				java.io.File file = java.io.File.createTempFile("tempUrl", ".tmp");
				JFileUtil.deleteOnExit(file);
				// The file name is fixed, so the lookup depends only on the extension.
				string text3 = Shell32Wrapper.getInstance().FindExecutable("test." + fileExtension, null);
				OutputStreamWriter outputStreamWriter = new OutputStreamWriter(new FileOutputStream(file), "UTF-16");
				outputStreamWriter.write(text3 + JTextUtil.NewLine + text2);
				outputStreamWriter.close();
				string text4 = JTextUtil.quote(_excelVBScriptFile.getPath());
				string text5 = JTextUtil.quote(file.getPath());
				string text6 = "wscript //E:vbscript " + text4 + " " + text5;
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "Runtime.exec cmdLine=" + text6 + "," + docDownloadUrl);
				// Widgets are re-enabled before the call blocks on wscript. Only exit code 0
				// counts as opened.
				uiCtx.getViewPart().enableUIWidgets(true);
				Process process = Runtime.getRuntime().exec(text6);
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
		/// Declines PDFs unless openPDFWithWebDav is set. It also declines whenever
		/// downloadOfficeDocs is set, and when no application is associated.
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
			bool flag = fileExtension.Equals("pdf", StringComparison.OrdinalIgnoreCase);
			if (flag && !openWebdavBehavior.openPDFWithWebDav())
			{
				return false;
			}
			bool flag2 = openWebdavBehavior.downloadOfficeDocs();
			if (flag2)
			{
				return false;
			}
			string text = DocumentAssociations.FindExecutable(docDownloadUrl);
			if (JTextUtil.IsNullOrEmpty(text))
			{
				return false;
			}
			new LaunchParams();
			string text2 = item.getFullUrl();
			if (item is DocumentItem && ((DocumentItem)item).isTrue("document.IsDocumentLink"))
			{
				if (JTextUtil.IsNullOrEmpty(docDownloadUrl))
				{
					return false;
				}
				text2 = docDownloadUrl;
			}
			if (item.getOwner().getContentNode() != null && item.getOwner().getContentNode().getSite() != null && item.getOwner().getContentNode().getSite().isTrue("site.AllowSpecialCharactersInFileFolderNames"))
			{
				text2 = WebHelpers.escapeSpecialCharacters(text2);
			}
			// The URL is passed as a single quoted argument. Its quotes and spaces are
			// percent-encoded so they cannot split it.
			text2 = text2.Replace(" ", "%20").Replace("\"", "%22");
			string text3 = JTextUtil.quote(text2);
			BuiltinOpenDocumentHandler.Log.log(Level.FINE, JTextUtil.format("Executing command line '{0} {1}'", new object[2]
			{
				text,
				text3
			}));
			this.openDocument(text, text3);
			return true;
		}

		private bool canOpenInBrowser(IDownloadableItem item, string docDownloadUrl)
		{
			string fileExtension = JFileUtil.getFileExtension(docDownloadUrl);
			return SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.Browser);
		}

		private bool openInBrowser(IDownloadableItem item, string docDownloadUrl, string docWebUrl)
		{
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
				string text = ((ContentNode)targetFolder).getAccessUrl().Replace(" ", "%20").Replace("&", "%26").Replace("\"", "%22");
				return JTextUtil.format("/f \"defaultsavelocation=0_{0}={1}\" \"{2}\"", new object[3]
				{
					java.lang.Integer.valueOf(text.Length),
					text,
					templateUrl
				});
			}
			if (extensionsGroup == DocumentGroup.Excel && JTextUtil.containsIgnoreCase(cmdLine, "excel"))
			{
				string text2 = ((ContentNode)targetFolder).getAccessUrl().Replace(" ", "%20").Replace("&", "%26").Replace("\"", "%22");
				return JTextUtil.format("/n \"defaultsavelocation=1_{0}={1}\" \"{2}\"", new object[3]
				{
					java.lang.Integer.valueOf(text2.Length),
					text2,
					templateUrl
				});
			}
			if (extensionsGroup == DocumentGroup.PowerPoint && JTextUtil.containsIgnoreCase(cmdLine, "powerpnt"))
			{
				string text3 = ((ContentNode)targetFolder).getAccessUrl().Replace(" ", "%20").Replace("&", "%26").Replace("\"", "%22");
				return JTextUtil.format("/n \"defaultsavelocation=2_{0}={1}\" \"{2}\"", new object[3]
				{
					java.lang.Integer.valueOf(text3.Length),
					text3,
					templateUrl
				});
			}
			return templateUrl.Replace(" ", "%20").Replace("&", "%26");
		}

		/// <summary>
		/// rmarouter.exe receives a verb/file element string instead of the bare URL. Either way,
		/// the call waits for the launched process.
		/// </summary>
		private void openDocument(string cmdLine, string webDavUrl)
		{
			long startupProcessInfo = -1L;
			if (JTextUtil.endsWithIgnoreCase(cmdLine, "rmarouter.exe"))
			{
				string text = java.lang.String.format("<verb v=\"Open\"/> <file v=%s/> <alwaysie v=\"n\"/>", new object[1]
				{
					webDavUrl.Trim()
				});
				startupProcessInfo = this.shellExecuteEx(cmdLine, text);
			}
			else
			{
				startupProcessInfo = this.shellExecuteEx(cmdLine, webDavUrl);
			}
			ProcessTerminationHandler.waitForProcess(startupProcessInfo);
		}

		/// <summary>
		/// Declines when global settings leave creation to web apps and web apps can handle the
		/// file. Once an executable is found, exceptions are swallowed and true is still returned,
		/// so createInWebApps is not tried.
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
				string text = DocumentAssociations.FindExecutable(templatePath);
				if (JTextUtil.IsNullOrEmpty(text))
				{
					return false;
				}
				BuiltinOpenDocumentHandler.Log.log(Level.FINE, "ShellExecute cmdLine=" + text + "," + templatePath);
				string webDavUrl = this.getWebDavUrl(target, templatePath, text);
				this.openDocument(text, webDavUrl);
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

		private bool isWebAppsEnabled(ContentLibrary contentLibrary, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			return config.getOpenInWebApps();
		}

		/// <summary>
		/// A negative result is turned into a Throwable. Any other value is a process handle for
		/// waitForProcess.
		/// </summary>
		private long shellExecuteEx(string cmdLine, string webDavUrl)
		{
			Shell32Wrapper instance = Shell32Wrapper.getInstance();
			long num = instance.ShellExecuteEx(0L, null, cmdLine, webDavUrl, null, 5, true);
			if (num < 0L)
			{
				throw new Throwable("ShellExecuteEx failed");
			}
			return num;
		}

		/// <summary>
		/// Opening an existing item is never treated as a new document.
		/// </summary>
		public virtual void openDocument(IDownloadableItem item, bool edit, UIOperationContext uiCtx, IProgressMonitor monitor)
		{
			int num = edit ? 1 : 0;
			this.openDocument(item, num != 0, false, uiCtx, monitor);
		}
	}
}
