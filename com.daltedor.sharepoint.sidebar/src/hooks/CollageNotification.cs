/*
 * Offers a one-time invitation dialog through the sidebar hook interface, where shouldDisplay
 * decides whether to show it and runHook shows it. It is shown only with the promotion flag on, a
 * live sidebar, topics switched off but editable, and a navigable online site with fbo true.
 * runHook clears the flag before opening the dialog, so it never returns whatever the answer; a
 * result of 0 opens and selects the tab and enables topics.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.hooks
{
	using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
	using SidebarConfiguration = com.daltedor.configurations.SidebarConfiguration;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using Disposable = com.daltedor.common.Disposable;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using CollageInviteDialog = com.daltedor.sharepoint.sidebar.dialogs.CollageInviteDialog;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;

	public class CollageNotification : java.lang.Object, ISidebarHook
	{
		/// <summary>
		/// Returns the first matching site in provider order, or null when none has fbo set.
		/// </summary>
		private ISiteConfiguration findOffice365Configuration()
		{
			java.util.Iterator entries = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.NavigableOnlineSites).iterator();
			while (entries.hasNext())
			{
				ISiteConfiguration ic = (ISiteConfiguration)entries.next();
				if (ISiteConfiguration.Properties.fbo.isTrue(ic)) 
				{
					return ic;
				}
			}
			return null;
		}

		private SideBarViewPart _sidebar;

		public CollageNotification(SideBarViewPart sidebar)
		{
			_sidebar = sidebar;
		}

		virtual public bool shouldDisplay()
		{
			if (SidebarConfiguration.PromoteCollage.isTrue())
			{
				if (!JUIUtil.isDisposedOrNull(_sidebar))
				{
					// A read-only TopicsEnabled setting blocks the dialog, since runHook ends by
					// setting it to true.
					if (SocialConfiguration.TopicsEnabled.isFalse() && (!SocialConfiguration.TopicsEnabled.isReadOnly()))
					{
						if (findOffice365Configuration() != null)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private bool first = true;

		virtual public void runHook()
		{
			SidebarConfiguration.PromoteCollage.setValue(false);

			CollageInviteDialog.prepare();
			int result = new CollageInviteDialog(_sidebar.getDialogsShell()).open();
			if (result == 0)
			{
				_sidebar.createBrowserHostTab(true, SideBarMessages_DoNotTranslate.TopicsTabName);
				_sidebar.selectCollageTab();
				SocialConfiguration.TopicsEnabled.setValue(true);
			}
		}
	}

}
