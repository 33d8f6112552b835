using System;
using java.lang;
using java.lang.reflect;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using Obvaro.SDK.Social.Internal;
using com.daltedor.common;
using com.daltedor.utils;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory;
using com.daltedor.sharepoint.sidebar.tabs;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// Sidebar plugin main widget
	/// </summary>
	public partial class SideBarViewPart : org.eclipse.ui.part.ViewPart, com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, ILicenseChanged, org.eclipse.ui.ISizeProvider, IUIWidgetsHandler, FocusHandler
	{
		public partial class SidebarArguments : java.lang.Object, IAdaptable
		{
			private readonly java.util.Map _args = new java.util.HashMap();

			public virtual object getArgument(System.String argName)
			{
				return _args.get(argName);
			}

			public virtual void setArgument(System.String argName, System.Object val)
			{
				_args.put(argName, val);
			}

			public virtual object getAdapter(Class cls)
			{
				if (this.getClass() == cls)
				{
					return this;
				}
				return null;
			}
		}

		internal class SidebarJobValidator : java.lang.Object, JobProgressUI.JobValidator
		{
			private SideBarViewPart _owner;

			public SidebarJobValidator(SideBarViewPart owner)
			{
				this._owner = owner;
			}

			/// <summary>
			/// Walks up the class hierarchy because getDeclaredMethod sees only methods declared on
			/// that exact class, so a getJob inherited from a superclass is found only here;
			/// returns null when no class in the chain declares it.
			/// </summary>
			internal virtual Method findMethod(Class cls, System.String methodName)
			{
				while (cls != null)
				{
					try
					{
						return cls.getDeclaredMethod(methodName, new Class[0]);
					}
					catch (java.lang.SecurityException)
					{
					}
					catch (NoSuchMethodException)
					{
					}
					cls = cls.getSuperclass();
				}
				return null;
			}

			public virtual bool validateJob(object jobInfo)
			{
				// A null job info is rejected before reflection is attempted.
				if (jobInfo == null)
				{
					return false;
				}
				System.Exception ex = null;
				Class cls = java.lang.Object.instancehelper_getClass(jobInfo);
				try
				{
					Method m = findMethod(cls, "getJob");
					if (m == null)
					{
						return false;
					}
					// The getJob method may be non-public on the job info class, so access is
					// forced before invoking it reflectively.
					m.setAccessible(true);
					object object_ = m.invoke(jobInfo, new object[0]);
					// Only a non-system job with a non-empty name whose SidebarProperty points to
					// this very sidebar instance is accepted, so jobs from other sidebars or
					// system jobs never show in this progress UI.
					if (object_ is org.eclipse.core.runtime.jobs.Job && object.ReferenceEquals(((org.eclipse.core.runtime.jobs.Job)object_).getProperty(SidebarOperation.SidebarProperty), this._owner) && !((org.eclipse.core.runtime.jobs.Job)object_).isSystem() && JTextUtil.notEmpty(((org.eclipse.core.runtime.jobs.Job)object_).getName()))
					{
						return true;
					}
				}
				catch (System.Exception ex2)
				{
					ex = ex2;
				}
				// Any failure while reflecting or reading the job is logged and treated as a
				// rejected job rather than thrown back into the progress UI.
				if (ex != null)
				{
					SideBarViewPart.logger.log(Level.SEVERE, "validateJob caused an exception", ex);
				}
				return false;
			}
		}

		[Serializable]
		public sealed class UploadMode : java.lang.Enum
		{
			public static readonly UploadMode None;
			public static readonly UploadMode New;
			public static readonly UploadMode Default;
			public static readonly UploadMode DefaultNoNavigation;
			public static readonly UploadMode DeletedEmail;
			public static readonly UploadMode SentEmail;
			public static readonly UploadMode Close;
			/// <summary>
			/// The uploaded items are only selected again (no properties form, no tooltip).
			/// </summary>
			public static readonly UploadMode Reselect;
			/// <summary>
			/// The upload is followed without asking for properties.
			/// </summary>
			public static readonly UploadMode Silent;
			private static UploadMode[] _values;

			static UploadMode()
			{
				None = new UploadMode("None", 0);
				New = new UploadMode("New", 1);
				Default = new UploadMode("Default", 2);
				DefaultNoNavigation = new UploadMode("DefaultNoNavigation", 3);
				DeletedEmail = new UploadMode("DeletedEmail", 4);
				SentEmail = new UploadMode("SentEmail", 5);
				Close = new UploadMode("Close", 6);
				Reselect = new UploadMode("Reselect", 7);
				Silent = new UploadMode("Silent", 8);
				// Order here must match the ordinals passed to the constructors, 0 through 6,
				// since values() returns this array as is.
				_values = new UploadMode[]
				{
					UploadMode.None, 
					UploadMode.New, 
					UploadMode.Default, 
					UploadMode.DefaultNoNavigation, 
					UploadMode.DeletedEmail, 
					UploadMode.SentEmail, 
					UploadMode.Close,
					UploadMode.Reselect,
					UploadMode.Silent
				};
			}

			public static UploadMode[] values()
			{
				// Returns a copy so callers cannot reorder or replace entries in the shared array.
				return (UploadMode[])UploadMode._values.Clone();
			}

			public static UploadMode valueOf(string str)
			{
				return (UploadMode)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<UploadMode>.Value, str);
			}

			private UploadMode(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}
		}

		internal class SidebarScrollerAPI : SidebarAPI, IFullScreenScroller, Obvaro.SDK.ISidebar
		{
			internal SideBarViewPart this_0;

			internal SidebarScrollerAPI(SideBarViewPart sbvp, SideBarViewPart sideBarViewPart)
				: base(sideBarViewPart)
			{
				this.this_0 = sbvp;
			}

			public virtual void ScrollTo(FullScreenType fsType, IProperties props)
			{
				// Full-screen business cards are not scrolled to by this API; every other type is
				// routed to the views tab named in the properties.
				if (fsType != FullScreenType.FullBizcard)
				{
					// The cast throws if the named tab exists but is not a ViewsTab; a missing tab
					// gives null and nothing happens.
					ViewsTab viewsTab = (ViewsTab)this.this_0.getTab(props.getString("TAB_NAME"));
					if (viewsTab != null)
					{
						// The tab is brought to front first so the full-screen view opens on a
						// visible tab.
						this.this_0.selectTab(viewsTab, false);
						viewsTab.showFullScreen(new ViewFullScreenSource(viewsTab, fsType, props), deleteAssociatedAction: false, deleteCauseAction: false);
					}
				}
			}
		}

		public class SitesMenuListener : SidebarMenuListener
		{
			internal SideBarViewPart this_0;

			public SitesMenuListener(SideBarViewPart sbvp)
				: base(sbvp)
			{
				this.this_0 = sbvp;
			}

			protected internal override bool validate()
			{
				// The sites menu is offered only when a current site exists and navigation has not
				// failed.
				if (this.this_0.getNavigationContent().getCurrentSite() != null && !this.this_0.getNavigationContent().isNavigationFailed())
				{
					return true;
				}
				return false;
			}

			protected internal override void setupActiveMenu(org.eclipse.jface.action.IMenuManager manager)
			{
				ISiteConfiguration[] array = this.this_0.getModel().getSiteConfigurations();
				int i = 0;
				int num4 = array.Length;
				while (i < num4)
				{
					ISiteConfiguration iSiteConfiguration = array[i];
					org.eclipse.jface.resource.ImageDescriptor icon = org.eclipse.jface.resource.ImageDescriptor.createFromImage(ResourceProvider.instance(iSiteConfiguration).getSiteIcon(iSiteConfiguration, ImgType.General));
					org.eclipse.jface.action.IMenuManager menuManager = manager;
					menuManager.add(new SiteNavigateAction(this, iSiteConfiguration.getFriendlyName(), icon, iSiteConfiguration));
					i++;
				}
			}

			internal class SiteNavigateAction : org.eclipse.jface.action.Action
			{
				internal SitesMenuListener _listener;

				private ISiteConfiguration _siteConfig;

				internal SiteNavigateAction(SitesMenuListener listener, string text, org.eclipse.jface.resource.ImageDescriptor image, ISiteConfiguration siteConfig)
					: base(text, image)
				{
					this._listener = listener;
					this._siteConfig = siteConfig;
				}

				public override void run()
				{
					this._listener.this_0.getUserOperations().navigateTo(this._siteConfig);
				}
			}
		}

		internal class TabListener : java.lang.Object, ITabListener, IEventListener, TabControl.TabControlEvent
		{
			internal SideBarViewPart this_0;

			internal TabListener(SideBarViewPart sbvp)
			{
				this.this_0 = sbvp;
			}

			public virtual void tabSelected(ISidebarTab tab)
			{
				// The model's documents-tab flag is refreshed on every selection, before any other
				// handling.
				this_0.getModel().setInDcoumentsTab(object.ReferenceEquals(tab, this_0.getDocumentTab()));
				// On the very first selection no previous tab exists, so the people selection is
				// left as it is.
				if (this_0.getLastSelectedTab() != null)
				{
					if (!object.ReferenceEquals(tab.getShowIntegratedBizCardPolicy(), ISidebarTab.ShowIntegratedBizCardPolicy.SHOW))
					{
						this_0.noPeopleSelect();
					}
				}
				// The chosen tab is remembered only once the part is created and only for tabs
				// that ask to be saved, so selections made during setup do not overwrite the
				// stored choice.
				if (this_0.ifPartCreated())
				{
					if (tab.shouldBeSaved())
					{
						ExtensionsHelper.getConfigurationProvider().setProperty(SELECTED_TAB_NAME_PROPERTY, tab.getTabId());
					}
				}
				// Showing the tab's control comes last so the state above is in place before it
				// becomes visible.
				this_0.getTabsContainer().setTopControl(tab.getControl());
			}

			public virtual void handleEvent(TabEvent te)
			{
				// Events can arrive after the sidebar is disposed; they are ignored so disposed
				// controls are not touched.
				if (this_0.isDisposed())
				{
					return;
				}
				TabEventType type = (TabEventType)te.getType();
				if (type == TabEventType.ITEM_LOAD_STARTED)
				{
					this_0.getRefreshAction().startOperation();
				}
				else if (type == TabEventType.ITEM_SELECTED)
				{
					// Refresh is turned off only when the tab that asked for a refresh is the one
					// now selected.
					if (object.ReferenceEquals(this_0.getTabWithRefreshRequest(), this_0.getSelectedTab()))
					{
						this_0.getRefreshAction().setRefreshEnabled(enabled: false);
					}
				}
				else if (type == TabEventType.ITEM_LOAD_FAILED || type == TabEventType.ITEM_UNSELECTED)
				{
					this_0.getRefreshAction().setRefreshEnabled(enabled: true);
				}
				else if (type == TabEventType.ITEM_LOADING_COMPLETED)
				{
					// Once loading completes refresh is enabled again, as after a failed load,
					// and the top-level control is repainted.
					this_0.getRefreshAction().setRefreshEnabled(enabled: true);
					this_0.getTopLevelControl().redraw();
				}
				else if (type == TabEventType.TAB_DISPOSED)
				{
					this_0.getTopLevelControl().redraw();
				}
			}

			public virtual void tabSelected(ITab it)
			{
				// These bridge overloads cast to the sidebar types and throw if given any other
				// tab or event kind.
				tabSelected((ISidebarTab)it);
			}

			public virtual void handleEvent(Event e)
			{
				handleEvent((TabEvent)e);
			}
		}

		internal partial class VersionHistoryDialog : org.eclipse.jface.dialogs.Dialog
		{
			private DocumentItem _item;
			private VersionHistoryControl _vhc;
			internal SideBarViewPart this_0;

			internal VersionHistoryDialog(SideBarViewPart owner, DocumentItem item)
				: base(owner.getDialogsShell())
			{
				this_0 = owner;
				_item = item;
			}
		}
	}
}
