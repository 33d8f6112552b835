/*
 * Builds a sidebar on-boarding panel that shows a packaged HTML template in an embedded browser
 * host and reacts to commands sent back from that page. The constructor reads the template
 * resource, fills a placeholder map from messages, the user name and configuration flags, and
 * navigates the host to the resulting markup. The host reports page commands through the listener
 * methods: one opens a login dialog, and another asks the sidebar to dispose its on-boarding
 * pages. A static check decides whether this panel can be shown at all, and it caches the browser
 * version test.
 */
using java.util;
using java.util.logging;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.tabs;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class OnBoardingPage : Composite, SendCommandOperation.Listener, SendCommandOperationSync.Listener
	{
		private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<OnBoardingPage>.Value.getName());
		private const string onBoardingPage = "/files/sidebar-on-boarding-page.html";
		/// <summary>
		/// Each key below is a token in the template, and initPlaceHolders maps each one to a
		/// string value.
		/// </summary>
		private const string DISPLAY = "{$display}";
		private const string HI = "{$hi}";
		private const string NAME = "{$name}";
		private const string TITLE = "{$title}";
		private const string DESCRIPTION_TEXT = "{$descriptionText}";
		private const string OPEN_ADD_SITE_BUTTON_TEXT = "{$openAddSiteButtonText}";
		private const string BUTTON_TEXT = "{$buttonText}";
		private const string LINK_TEXT = "{$linkText}";
		private const string IS_DARK_THEME = "{$isDarkTheme}";
		private const string IS_TEAMS_SUPPORTED = "{$teamsSupported}";
		/// <summary>
		/// Caches the browser version test for all instances; null means it has not been computed
		/// yet.
		/// </summary>
		private static volatile java.lang.Boolean isIE11;
		/// <summary>
		/// Set only while openNextDialog runs, so command ignores a repeated open request during
		/// that time.
		/// </summary>
		private bool isOpen = false;
		private readonly SideBarViewPart _sidebar;
		private readonly BrowserHost _browserHost;

		public OnBoardingPage(SideBarViewPart sidebar, Composite parent) : base(parent, SWT.NONE)
		{
			setMenu(new Menu(parent));
			_sidebar = sidebar;

			_browserHost = new BrowserHost(_sidebar, parent, BrowserHostPlugins.OnBoardingPlugin, this, this, false, true);
			// The extra argument is set before navigate is called below.
			_browserHost.setExtraArgs(new string[] { "--allow-local-file-access" });
			JUIUtil.ensureDisposed(this, _browserHost);
			// A failure while reading or filling the template is logged, which leaves the host
			// created but not navigated to the page.
			try
			{
				string html = getFileText(onBoardingPage);
				Map @params = initPlaceHolders();
				string content = JTextUtil.getHtmlFromTemplate(html, @params);
				_browserHost.navigate(content);
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "Failed to init on-boarding page.", e);
			}
		}

		public static bool canShowOnBoarding()
		{
			// Computed on the first call only; an exception stores false, so the version check is
			// not retried and the result stays false.
			if (isIE11 == null)
			{
				try
				{
					isIE11 = java.lang.Boolean.valueOf(JPlatformUtil.getIEMajorVersion() >= 11);
				}
				catch (System.Exception e)
				{
					isIE11 = java.lang.Boolean.valueOf(false);
					Log.log(Level.SEVERE, "Failed resolving IE version, downgrade to the old on-board", e);
				}
			}
			// All five conditions must hold: version 11 or higher, the new-experience and
			// graph-info flags on, site patterns off, and no sites blocked for registration; if
			// any one fails, the method returns false.
			if (isIE11.booleanValue() && SidebarConfiguration.NewOnBoardingeExperience.isTrue()
					&& Office365Configuration.Office365GraphInfoEnabled.isTrue() && !SiteHelper.isSitePatternEnabled()
					&& com.daltedor.configurations.GlobalSitesConfiguration.SitesBlockedForRegistration.isEmpty())
			{
				return true;
			}
			return false;
		}

		private static string getFileText(string relPath)
		{
			return JTextUtil.convertStreamToString(ikvm.@internal.ClassLiteral<BaseCollageTab>.Value.getResourceAsStream(relPath));
		}

		private Map initPlaceHolders()
		{
			HashMap map = new HashMap();
			map.put(DISPLAY, "none");
			map.put(HI, SideBarMessages.onBoardingHi);
			map.put(NAME, getUsername(ExtensionsHelper.getOutlookConnector().getOutlookUsername()));
			map.put(LINK_TEXT, SideBarMessages.onBoardingLinkText);
			// Either dark mode or high contrast yields "true".
			map.put(IS_DARK_THEME, (JUIUtil.IsDarkMode() || JUIUtil.isHighContrast()) ? "true" : "false");
			map.put(IS_TEAMS_SUPPORTED, (Office365Configuration.SupportMicrosoftTeams.isTrue()) ? "true" : "false");
			BrandingConfigurationProvisioned branding = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration();
			map.put(TITLE, JTextUtil.format(SideBarMessages.onBoardingTitle, new object[] { branding.getShortProductName(), JPlatformUtil.getShortProductVersion() }));
			// The product name is MSProductNameEnt when team support is off and MSProductName when
			// it is on; the button text below follows the same flag.
			map.put(DESCRIPTION_TEXT, JTextUtil.format(SideBarMessages.onBoardingDescriptionText, new object[] { !Office365Configuration.SupportMicrosoftTeams.isTrue() ? SideBarMessages.MSProductNameEnt : SideBarMessages.MSProductName }));
			if (Office365Configuration.SupportMicrosoftTeams.isTrue())
			{
				map.put(BUTTON_TEXT, SideBarMessages.onBoardingButtonText);
			}
			else
			{
				map.put(BUTTON_TEXT, SideBarMessages.classicOnBoardingButtonText);
			}
			return map;
		}

		public virtual string getUsername(string name)
		{
			// A null or empty name, or one starting with "/", gives an empty string; any other
			// name gets a leading space, so "abc" becomes " abc".
			if (JTextUtil.IsNullOrEmpty(name) || name.StartsWith("/", System.StringComparison.Ordinal))
			{
				return "";
			}
			return new System.Text.StringBuilder(" ").Append(name).ToString();
		}

		private void openNextDialog()
		{
			new LoginBrowserDialog(_sidebar, _sidebar.getDialogsShell()).open();
		}

		public override bool setFocus()
		{
			// Focus is handed to the browser host, and the call always reports success.
			_browserHost.setFocus();
			return true;
		}

		private bool isClassicOnBoardingPage()
		{
			return Office365Configuration.Office365SupportTeamChannels.isFalse();
		}

		public virtual string commandSync(string commandName, string[] commandArg)
		{
			// Synchronous commands are accepted but are always answered with an empty string.
			return "";
		}

		public virtual void command(string commandName, string[] commandArg)
		{
			// Only ON_BOARDING_OPEN_DIALOG and ON_BOARDING_CLOSE_PAGE are handled; any other
			// command name does nothing.
			if ("ON_BOARDING_OPEN_DIALOG".Equals(commandName) && isOpen == false)
			{
				isOpen = true;
				try
				{
					openNextDialog();
				}
				finally
				{
					// Reset in finally so that an exception from the dialog does not block later
					// open requests.
					isOpen = false;
				}
			}
			else if ("ON_BOARDING_CLOSE_PAGE".Equals(commandName))
			{
				_sidebar.disposeOnBoardingPages();
			}
		}
	}
}
