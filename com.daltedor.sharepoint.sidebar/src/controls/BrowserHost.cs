namespace com.daltedor.sharepoint.sidebar.controls
{
	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.contentlibrary;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.messaging;
	using com.daltedor.utils;
	using java.util.logging;
	using org.eclipse.swt.events;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.@internal;
	using org.eclipse.swt.@internal.win32;
	using Composite = org.eclipse.swt.widgets.Composite;

	/// <summary>
	/// Shows a web page inside a composite by running the browser host program
	/// (harmon.ie.BrowserHost.exe). The program sends HOSTWINDOW with its browser window, which is
	/// then re-parented into the composite, and forwards the page's commands as SENDCOMMAND or
	/// SENDCOMMANDSYNC under this host's instance id. The host drives the program with WM_COPYDATA
	/// messages (NAVIGATE, REFRESH, INVOKE_JS_MSG, SET_SIZE, SET_FOCUS, SHOW_ERROR_PAGE, CLOSE).
	/// </summary>
	public class BrowserHost : DisposableBase, HostWindowOperation.Listener, SendCommandOperation.Listener, SendCommandOperationSync.Listener
	{
		private static readonly Logger Log = Logger.getLogger(typeof(BrowserHost).FullName);

		private const string BrowserHostExe = "harmon.ie.BrowserHost.exe";

		private readonly SideBarViewPart _sidebar;
		private readonly Composite _parent;
		private readonly BrowserHostPlugins _plugin;
		private readonly SendCommandOperation.Listener _asyncListener;
		private readonly SendCommandOperationSync.Listener _syncListener;
		private readonly bool _allowContextMenu;
		private readonly bool _hideJsErrors;
		private readonly string _instanceId;
		private string[] _extraArgs = new string[0];
		private string _url;
		private ISiteConfiguration _site;
		private ContentSite _connectedSite;
		private volatile bool _running;
		private LONG _hostWindow;
		private LONG _browserWindow;

		public BrowserHost(SideBarViewPart sidebar, Composite parent, BrowserHostPlugins plugin, SendCommandOperation.Listener asyncListener, SendCommandOperationSync.Listener syncListener, bool allowContextMenu, bool hideJsErrors)
		{
			_sidebar = sidebar;
			_parent = parent;
			_plugin = plugin;
			_asyncListener = asyncListener;
			_syncListener = syncListener;
			_allowContextMenu = allowContextMenu;
			_hideJsErrors = hideJsErrors;
			_instanceId = "BrowserHost" + WindowsMessageListener.allocateUniqueId();
			_sidebar.getProperties().setProperty(_instanceId, this);
			_parent.addControlListener(new ResizeListener(this));
			_parent.addDisposeListener(this);
		}

		/// <summary>
		/// For pages that only send synchronous commands.
		/// </summary>
		public BrowserHost(SideBarViewPart sidebar, Composite parent, BrowserHostPlugins plugin, SendCommandOperationSync.Listener syncListener, bool allowContextMenu, bool hideJsErrors)
			: this(sidebar, parent, plugin, null, syncListener, allowContextMenu, hideJsErrors)
		{
		}

		public virtual string getInstanceId()
		{
			return _instanceId;
		}

		/// <summary>
		/// Arguments added to the end of the program's command line, e.g. --allow-local-file-access.
		/// </summary>
		public virtual void setExtraArgs(params string[] args)
		{
			_extraArgs = args;
		}

		public virtual bool isBrowserProcessRunning()
		{
			return _running;
		}

		public virtual void navigate(string url)
		{
			navigate(url, (ISiteConfiguration)null);
		}

		/// <summary>
		/// With a site, the site's cookies and credentials go along with the address.
		/// </summary>
		public virtual void navigate(string url, ISiteConfiguration site)
		{
			navigate(url, site, null);
		}

		/// <summary>
		/// With a site already connected, its cookies and credentials go along with the address.
		/// </summary>
		public virtual void navigate(string url, ContentSite site)
		{
			navigate(url, null, site);
		}

		private void navigate(string url, ISiteConfiguration site, ContentSite connectedSite)
		{
			_url = url;
			_site = site;
			_connectedSite = connectedSite;
			if (!sendToBrowser("NAVIGATE", JColl.insertAll(getAuthArgs(), new object[] { url })))
			{
				startProcess();
			}
		}

		public virtual void refresh()
		{
			if (!sendToBrowser("REFRESH", getAuthArgs()))
			{
				rerunProcessIfNeeded();
			}
		}

		/// <summary>
		/// Starts the program again on the last address when it has ended.
		/// </summary>
		public virtual void rerunProcessIfNeeded()
		{
			if (!_running && _url != null)
			{
				startProcess();
			}
		}

		/// <summary>
		/// Calls a script function of the page. With waitForResult the page's answer comes back as
		/// the command "&lt;function&gt;_RESPONSE".
		/// </summary>
		public virtual void invokeJavaScript(string function, bool waitForResult, params string[] args)
		{
			sendToBrowser("INVOKE_JS_MSG", JColl.insertAll(args, new object[] { function, java.lang.Boolean.toString(waitForResult) }));
		}

		public virtual void showErrorMessage(string title, string message)
		{
			sendToBrowser("SHOW_ERROR_PAGE", new object[] { title, message });
		}

		public virtual void setFocus()
		{
			sendToBrowser("SET_FOCUS", new object[0]);
		}

		public virtual void hostWindow(LONG windowListener, LONG window)
		{
			_hostWindow = windowListener;
			_browserWindow = window;
			if (JUIUtil.isDisposedOrNull(_parent))
			{
				return;
			}
			OS.SetParent(window.value, _parent.handle);
			updateSize();
		}

		public virtual void command(string commandName, string[] commandArgs)
		{
			if (_asyncListener != null)
			{
				_asyncListener.command(commandName, commandArgs);
			}
		}

		public virtual string commandSync(string commandName, string[] commandArgs)
		{
			return _syncListener != null ? _syncListener.commandSync(commandName, commandArgs) : "";
		}

		protected internal override void disposeInternal()
		{
			sendToBrowser("CLOSE", new object[0]);
			_running = false;
			_hostWindow = null;
			_sidebar.getProperties().setProperty(_instanceId, null);
		}

		private void updateSize()
		{
			if (JUIUtil.isDisposedOrNull(_parent))
			{
				return;
			}
			Rectangle area = _parent.getClientArea();
			sendToBrowser("SET_SIZE", new object[] { java.lang.Integer.valueOf(area.width), java.lang.Integer.valueOf(area.height) });
		}

		/// <summary>
		/// False when the program has not yet shown its window.
		/// </summary>
		private bool sendToBrowser(string message, object[] args)
		{
			LONG target = _hostWindow;
			if (!_running || target == null)
			{
				return false;
			}
			WindowsMessageListener.sendMessageToNetApp(target, message, args);
			return true;
		}

		/// <summary>
		/// The five authentication arguments of the site (cookie delimiters, cookies, user,
		/// password), or none when the site has no cookies to pass.
		/// </summary>
		private object[] getAuthArgs()
		{
			java.util.ArrayList args = new java.util.ArrayList();
			if (_site != null || _connectedSite != null)
			{
				ContentSite site = _connectedSite ?? SiteHelper.connect(_site);
				if (site != null)
				{
					JContentLibraryUtils.addAuthParams(site, args);
				}
			}
			return args.size() == 5 ? args.toArray() : new object[0];
		}

		private void startProcess()
		{
			string exe = JFileUtil.getAppPath(BrowserHostExe);
			if (JTextUtil.IsNullOrEmpty(exe))
			{
				Log.severe("BrowserHost: failed to locate " + BrowserHostExe);
				return;
			}
			java.util.ArrayList cmd = new java.util.ArrayList();
			cmd.add(exe);
			cmd.add(_sidebar.getMessageListener().getListenerId());
			cmd.add(_url);
			cmd.add(_instanceId);
			cmd.add(BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName());
			cmd.add(java.lang.Boolean.toString(_allowContextMenu));
			cmd.add(java.lang.Boolean.toString(_hideJsErrors));
			// Pages with only a synchronous listener get every command as SENDCOMMANDSYNC.
			cmd.add(java.lang.Boolean.toString(_asyncListener == null));
			if (_plugin != null)
			{
				cmd.add("--plugin");
				cmd.add(_plugin.ToString());
			}
			foreach (object arg in getAuthArgs())
			{
				cmd.add(arg);
			}
			foreach (string arg in _extraArgs)
			{
				cmd.add(arg);
			}
			try
			{
				java.lang.Process process = java.lang.Runtime.getRuntime().exec((string[])cmd.toArray(new string[0]));
				_running = true;
				new System.Threading.Thread(() => watchProcess(process)) { IsBackground = true, Name = "BrowserHost " + _instanceId }.Start();
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "BrowserHost: failed to start " + exe, e);
			}
		}

		private void watchProcess(java.lang.Process process)
		{
			try
			{
				process.waitFor();
			}
			catch (System.Exception e)
			{
				Log.log(Level.FINE, "BrowserHost: wait for the browser process failed", e);
			}
			_running = false;
			_hostWindow = null;
		}

		internal sealed class ResizeListener : ControlAdapter
		{
			private readonly BrowserHost _host;

			internal ResizeListener(BrowserHost host)
			{
				_host = host;
			}

			public override void controlResized(ControlEvent e)
			{
				_host.updateSize();
			}
		}
	}
}
