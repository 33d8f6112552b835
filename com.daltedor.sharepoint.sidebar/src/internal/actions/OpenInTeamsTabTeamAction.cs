/*
 * A sidebar action drills into a Teams team or channel inside the sidebar's drill-down tab.
 * Availability is decided entirely by the sidebar's isDrillDownEnabled for the current item. doRun
 * then asks the drill-down tab to select either the channel or the team.
 */
using ImageDescriptor = org.eclipse.jface.resource.ImageDescriptor;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.view;


namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	using System.Runtime.CompilerServices;

	[ActionInformation(typeof(ActionInformation.ActionType), "Read")]
	public class OpenInTeamsTabTeamAction : SidebarItemAction
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OpenInTeamsTabTeamAction(SideBarViewPart sidebar, BaseViewItem item) : base(sidebar, SideBarMessages.OpenInTeamsTab, "open", item)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doRun()
		{
			// Channels go to selectChannel; any other item is cast to Office365TeamViewItem, and
			// that cast throws InvalidCastException for other types.
			if (currentItem is Office365TeamChannelViewItem)
			{
				sidebarPart.getDrillDownTab().selectChannel((Office365TeamChannelViewItem)currentItem);
			}
			else
			{
				sidebarPart.getDrillDownTab().selectTeam((Office365TeamViewItem)currentItem);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool isSingleHandled()
		{
			return sidebarPart.isDrillDownEnabled(currentItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ImageDescriptor getImageDescriptor()
		{
			// The icon is fixed to the Teams logo.
			return FabricImages.TeamsLogo.getDescriptor(ImgType.General);
		}
	}
}
