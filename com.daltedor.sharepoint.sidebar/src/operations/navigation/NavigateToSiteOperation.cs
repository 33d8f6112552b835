/*
 * Navigates the sidebar to a site's starting location and falls back to opening the site itself,
 * or home when no site configuration exists. The constructor can pick a cached location for the
 * site and decides whether the configuration may be saved later. onUIStart may first run the
 * provisioned-site editing step, which can replace or null the configuration. run tries the first
 * location and otherwise falls back to gotoSite or gotoHome, and onUISuccess saves a configuration
 * that has since resolved. The nested subclass instead targets the site's default document
 * library, can switch to the documents tab, and removes the history entry that switch adds.
 */
using System;
using ClassLiteral = ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToSiteOperation>;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;
using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
using IAuthentication = com.daltedor.sharepoint.sidebar.extensions.IAuthentication;
using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
using ViewItem = com.daltedor.sharepoint.view.ViewItem;
using ContentNode = com.daltedor.contentlibrary.ContentNode;
using ContentSite = com.daltedor.contentlibrary.ContentSite;
using ContentLibrary = com.daltedor.contentlibrary.ContentLibrary;
using ExceptionUtils = com.daltedor.utils.ExceptionUtils;
using Utils = com.daltedor.utils.Utils;
using OperationCanceledException = org.eclipse.core.runtime.OperationCanceledException;
using ByteCodeHelper = IKVM.Runtime.ByteCodeHelper;
using CallerID = ikvm.@internal.CallerID;
using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
using HideFromJavaAttribute = IKVM.Attributes.HideFromJavaAttribute;
using Modifiers = IKVM.Attributes.Modifiers;
using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public class NavigateToSiteOperation : BaseNavigateOperation
	{
		
		[LineNumberTableAttribute(new byte[] { 159, 112, 129, 67, 104 })]
		public virtual void  setUserTrigger(bool userTriggerP)
		{
			// The flag is passed to gotoItem and gotoSite during run; constructors leave it true.
			int userTriggerFlag = userTriggerP?1:0;
			_userTrigger = userTriggerFlag != 0;
		}
		
		/// <summary>
		/// Passes false for usePrevSiteLocation, so no cached location is looked up and
		/// navigateToFirstLocation builds the target from the site's default library instead.
		/// </summary>
		public class SomeoneDocuments : NavigateToSiteOperation
		{
			[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
			private bool _changeTab;
			/// <summary>
			/// Holds the history cursor only when selecting the document tab moved it; null means
			/// onUISuccess has nothing to remove.
			/// </summary>
			private java.lang.Integer _extarHistCursor;
			[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
			private NavigationHistory hist;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public static void  ClassInit()
			{
			}
			
			[LineNumberTableAttribute(new byte[] { 159, 109, 97, 67, 108, 104, 119 })]
			public SomeoneDocuments(SideBarViewPart sidebar, ISiteConfiguration siteConfig, bool changeTab) : base(sidebar, siteConfig, false)
			{
				int changeTabFlag = changeTab?1:0;
				_changeTab = changeTabFlag != 0;
				// Taken from the sidebar model at construction, so onUIStart and onUISuccess act
				// on the same history.
				this.hist = this._sidebar.getModel().getNavigationHistory();
			}
			
			[LineNumberTableAttribute((ushort) 170)]
			private bool testCanceled(object val)
			{
				// The base cancellation check runs before the null test; a null value makes the
				// caller return false so run falls back to gotoSite.
				base.testCanceled();
				if (val == null)
					return true;
				return false;
			}
			
			[LineNumberTableAttribute(new byte[] { 159, 107, 66, 107, 171, 109, 108, 111, 119 })]
			protected internal override  bool onUIStart()
			{
				if (!base.onUIStart())
					return false;
				if (!_changeTab)
					return true;
				// Example: cursor 3 before and 4 after selectDocumentTab stores 4, and onUISuccess
				// later removes entry 4; an unchanged cursor stores nothing.
				int cur = hist.getCursor();
				_sidebar.selectDocumentTab();
				if (hist.getCursor() != cur)
					_extarHistCursor = java.lang.Integer.valueOf(hist.getCursor());
				return true;
			}
			
			[LineNumberTableAttribute(new byte[] { 159, 104, 98, 109, 108, 109, 108, 105, 108, 115 })]
			protected internal override  bool navigateToFirstLocation()
			{
				ContentSite site = UserProfileHelper.getSiteForConfig(_siteConfig);
				if (testCanceled(site))
					return false;
				System.String docsId = (System.String) site.getString("site.MySiteDefaultLibraryId");
				if (testCanceled(docsId))
					return false;
				ContentLibrary docsLib = (ContentLibrary) site.getLibrary(docsId);
				if (testCanceled(docsLib))
					return false;
				// Replaces whatever the constructor set, so the base method navigates to the
				// library rather than a cached site location.
				_firstLocation = ViewItem.createViewItem(docsLib, _siteConfig);
				return base.navigateToFirstLocation();
			}
			
			[LineNumberTableAttribute(new byte[] { 159, 101, 130, 105, 122 })]
			protected internal override  void  onUISuccess()
			{
				// This override does not call the base onUISuccess, so the subclass never saves
				// the site configuration.
				if (_extarHistCursor != null)
				{
					hist.remove(_extarHistCursor.intValue(), true);
				}
			}
			[HideFromJavaAttribute]
			static SomeoneDocuments() => NavigateToSiteOperation.ClassInit();
		}
		
		private static java.util.logging.Logger Log;
		
		/// <summary>
		/// May be replaced or set to null by onUIStart when the provisioned-site editing step
		/// returns a different result.
		/// </summary>
		protected internal ISiteConfiguration _siteConfig;
		
		/// <summary>
		/// Also returned by getOperationInfo.
		/// </summary>
		protected internal ViewItem _firstLocation;
		
		private bool _userTrigger;
		/// <summary>
		/// Read only by onUISuccess to decide whether to save the configuration.
		/// </summary>
		private bool shouldUpdateSite;
		[System.Runtime.CompilerServices.SpecialName]
		private static CallerID callerID;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void  ClassInit()
		{
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 133, 130, 108 })]
		public NavigateToSiteOperation(SideBarViewPart sidebar, ISiteConfiguration siteConfig) : this(sidebar, siteConfig, true)
		{
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 132, 161, 67, 235, 54, 104, 232, 74, 104, 127, 14, 108, 53, 130, 115 })]
		public NavigateToSiteOperation(SideBarViewPart sidebar, ISiteConfiguration siteConfig, bool usePrevSiteLocation) : base(siteConfig, sidebar)
		{
			int usePrevFlag = usePrevSiteLocation?1:0;
			_userTrigger = true;
			shouldUpdateSite = false;
			_siteConfig = siteConfig;
			// False only for a provisioned account not yet resolved at construction; the cast
			// requires the configuration to implement IAuthentication.
			shouldUpdateSite = !(_siteConfig != null && _siteConfig.isProvisionedAccount() && !((IAuthentication) _siteConfig).isResolved());
			// The cached location is looked up only when asked for and a configuration exists;
			// otherwise null is passed to createViewItem.
			ContentNode firstLocation = usePrevFlag != 0 && _siteConfig != null?getNavigationContent().getSiteLocation(_siteConfig):null;
			_firstLocation = ViewItem.createViewItem(firstLocation, _siteConfig);
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 129, 98, 103 })]
		protected internal virtual  ISiteConfiguration editProvisionedSiteIfNeeded(ISiteConfiguration conf)
		{
			// The host is unblocked before the editing step runs on the same configuration.
			com.daltedor.sharepoint.sidebar.SiteHelper.unblockHost(conf);
			// Forced as for a search on the site: a site whose sign-in lacks its user name or password
			// has its credentials asked for before it is connected to.
			return com.daltedor.sharepoint.sidebar.SiteHelper.editProvisionedSiteIfNeeded(conf, getDialogsShell(), true);
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 124, 98, 105, 131, 127, 0 })]
		protected internal virtual  bool navigateToFirstLocation()
		{
			// Returning false makes run skip straight to the gotoSite or gotoHome fallback.
			if (_firstLocation == null)
			{
				return false;
			}
			getNavigationContent().gotoItem(_firstLocation.getContentNode(), false, _userTrigger, getMonitor());
			return true;
		}
		
		[LineNumberTableAttribute((ushort) 117)]
		protected internal virtual  bool throwOnFirstNavigationFailed(System.Exception e)
		{
			// A 401 status makes run rethrow instead of logging and falling back; subclasses can
			// override this choice.
			if (ExceptionUtils.getStatusCode(e) == 401) return true;
			return false;
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 135, 103, 26 })]
		static NavigateToSiteOperation()
		{
			BaseNavigateOperation.ClassInit();
			// The logger is named after this class and created once when the type initializes.
			Log = Logger.getLogger(ClassLiteral.Value.getName(), getCallerID());
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 128, 162, 110, 105, 115 })]
		protected internal override  bool onUIStart()
		{
			// Captured before editing, because the editing step can turn a present configuration
			// into null.
			bool noSiteConfig = _siteConfig == null;
			if (_siteConfig != null)
			{
				_siteConfig = editProvisionedSiteIfNeeded(_siteConfig);
			}
			// With no configuration at all the base start still runs; a configuration nulled by
			// editing stops the operation with false.
			if (noSiteConfig || _siteConfig != null)
			{
				if (base.onUIStart())
					return true;
			}
			return false;
		}

		[LineNumberTableAttribute(new byte[] { 159, 126, 162, 118, 118 })]
		protected internal override  void  onUISuccess()
		{
			// Saves the configuration only if the flag was set at construction and the current
			// configuration has since resolved. The navigation home with no site configured has
			// none to save (its failing here skipped onUIFinally, so the UI stayed disabled).
			if (shouldUpdateSite && _siteConfig != null && ((IAuthentication) _siteConfig).isResolved())
			{
				ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(_siteConfig, false, true, true);
			}
			return ;
		}
		
		[LineNumberTableAttribute((ushort) 82)]
		protected internal override  object getOperationInfo()
		{
			return _firstLocation;
		}
		
		[LineNumberTableAttribute(new byte[] { 159, 121, 162, 231, 70, 127, 27, 130, 98, 136, 99, 137, 99, 111, 104, 107, 104, 151, 105, 159, 1, 114 })]
		protected internal override  void  run()
		{
			// The base run executes before any navigation attempt.
			base.run();
			try
			{
				if (navigateToFirstLocation())
					return;
			}
			catch (OperationCanceledException)
			{
				// Cancellation and missing browser credentials propagate unchanged rather than
				// triggering the fallback.
				throw;
			}
			catch (NoBrowserCredentialsException)
			{
				throw;
			}
			catch (System.Exception t)
			{
				System.Exception exception = ByteCodeHelper.MapException<System.Exception>(t, ByteCodeHelper.MapFlags.None);
				// A 407 status is rethrown regardless of throwOnFirstNavigationFailed.
				if (ExceptionUtils.getStatusCode(exception) == 407)
				{
					Utils.rethrow(exception);
				}
				if (throwOnFirstNavigationFailed(exception))
				{
					Utils.rethrow(exception);
				}
				// Any other failure is logged and execution continues to the fallback below.
				Log.log(Level.SEVERE, "Navigation using cached site node failed.", exception);
			}
			// Reached both after a logged failure and when navigateToFirstLocation returned false.
			if (_siteConfig != null)
			{
				getNavigationContent().gotoSite(_siteConfig, _userTrigger, getMonitor());
			}
			else
			{
				getNavigationContent().gotoHome(getMonitor());
			}
		}
		
		internal static CallerID getCallerID()
		{
			// Created on first call and then shared by every later call.
			if (callerID == null)
				callerID = new CallerIDImpl();
			return callerID;
		}
		
		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
