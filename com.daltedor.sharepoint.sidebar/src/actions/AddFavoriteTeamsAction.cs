/*
 * Marks the selected sidebar teams as favorites. isEnabled returns true only when the base action
 * is enabled and JColl.areAll accepts every selected item under HiddenTeamPredicate, which
 * requires an Office365TeamViewItem whose id the helper reports as hidden. doRun updates the
 * favorite-teams cache item by item while collecting the ids, then sends a single event for the
 * whole selection.
 */
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.social;
namespace com.daltedor.sharepoint.sidebar.actions
{
	[ActionInformation(name = ActionInformation.ActionNames.__Enum.AddItems, type = ActionInformation.ActionType.__Enum.Create)]
	public class AddFavoriteTeamsAction : SidebarItemsAction
	{
		public AddFavoriteTeamsAction(SideBarViewPart sidebar, BaseViewItem[] items)
			: base(sidebar, SideBarMessages.ShowInFavorites, "favorites", items)
		{
			trackItem(ActionInformation.ItemType.cml);
			setImageDescriptor(FabricImages.spinner32d.getDescriptor(ImgType.General));
		}

		public override bool isEnabled()
		{
			if (base.isEnabled() && JColl.areAll((object[])getBaseViewItems(), new HiddenTeamPredicate()))
			{
				return true;
			}
			return false;
		}

		protected internal override void doRun()
		{
			ArrayList teamIds = new ArrayList();
			foreach (BaseViewItem item in getBaseViewItems())
			{
				string teamId = item.getId();
				// The cast expects every item to be an Office365TeamViewItem, the same type
				// HiddenTeamPredicate checks; any other item type throws InvalidCastException.
				FavoriteTeamsAndChannelsHelper.updateFavoriteTeamsCache((Office365TeamViewItem)item, teamId, null, false);
				teamIds.add(teamId);
			}
			// Ids are gathered first so one event covers all teams; toArray(new string[0]) returns
			// a string array sized to the list, and the second argument is an empty array.
			FavoriteTeamsAndChannelsHelper.sendFavoriteTeamssEvent((string[])teamIds.toArray(new string[0]), new string[0], false);
		}

		internal class HiddenTeamPredicate : java.lang.Object, Predicate
		{
			public virtual bool evaluate(BaseViewItem item)
			{
				return item is Office365TeamViewItem && FavoriteTeamsAndChannelsHelper.isTeamHidden(item.getId());
			}

			/// <summary>
			/// The untyped overload casts and forwards to the typed one, so a non-BaseViewItem
			/// argument throws.
			/// </summary>
			public virtual bool evaluate(object obj)
			{
				return evaluate((BaseViewItem)obj);
			}
		}
	}
}
