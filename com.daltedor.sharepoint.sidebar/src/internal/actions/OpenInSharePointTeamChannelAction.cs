/*
 * A sidebar action opens a special favorite, such as a Teams channel shown among favorites, in
 * SharePoint. isSingleHandled admits only openable SpecialFavoriteViewItem instances, and doRun
 * records a usage count and then navigates to the item's favorite through the user operations. The
 * icon is always the SharePoint logo.
 */
using ImageDescriptor = org.eclipse.jface.resource.ImageDescriptor;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;


namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	using System.Runtime.CompilerServices;

	[ActionInformation(typeof(ActionInformation.ActionNames), "Navigate", typeof(ActionInformation.ActionType), "Read", "marketing", true)]
	public class OpenInSharePointTeamChannelAction : SidebarItemAction
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OpenInSharePointTeamChannelAction(SideBarViewPart sidebar, BaseViewItem item) : base(sidebar, SideBarMessages.OpenInSharePoint, "open", item)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doRun()
		{
			// The usage counter is incremented before navigation starts, and the cast depends on
			// isSingleHandled having admitted only SpecialFavoriteViewItem.
			UsageConfiguration.Increment(UsageInfo.NavigateToChannel);
			getUserOperations().navigateTo(((SpecialFavoriteViewItem)currentItem).getFavorite());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool isSingleHandled()
		{
			// canOpen is evaluated first, and both it and the type test must hold.
			if (currentItem.canOpen() && currentItem is SpecialFavoriteViewItem)
			{
				return true;
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ImageDescriptor getImageDescriptor()
		{
			// Returns the SharePoint logo no matter which image was set elsewhere.
			return FabricImages.SharePointLogo.getDescriptor(ImgType.General);
		}

	}
}
