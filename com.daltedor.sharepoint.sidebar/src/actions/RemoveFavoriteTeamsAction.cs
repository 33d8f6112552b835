/*
 * Removes the selected Teams teams from the user's favorites as a single context-menu action. The
 * action is enabled only when the base checks pass and every selected item is an
 * Office365TeamViewItem whose team is not hidden. When run, it updates the favorite-teams cache
 * for each item one at a time. It then sends one event that carries all of the removed ids.
 */
using System;
using System.Runtime.CompilerServices;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;

using IKVM.Attributes;

using java.util;

namespace com.daltedor.sharepoint.sidebar.actions
{
	[ActionInformation(new object[]
	{
		(byte)64,
		"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
		"name",
		new object[]
		{
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"DeleteItems"
		},
		"type",
		new object[]
		{
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"Delete"
		},
		"marketing",
		true
	})]
	public class RemoveFavoriteTeamsAction : SidebarItemsAction
	{
		// Predicate that isEnabled uses. It accepts an item only if it is an Office365TeamViewItem
		// and FavoriteTeamsAndChannelsHelper does not report its id as hidden.
		internal class RemovableTeamPredicate : java.lang.Object, Predicate
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal RemoveFavoriteTeamsAction action;

			[LineNumberTable(35)]
			public virtual bool evaluate(BaseViewItem item)
			{
				return item is Office365TeamViewItem && !FavoriteTeamsAndChannelsHelper.isTeamHidden(item.getId());
			}

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 97 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal RemovableTeamPredicate(RemoveFavoriteTeamsAction rfta)
			{
				action = rfta;
			}

			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[LineNumberTable(1)]
			public virtual bool evaluate(object obj)
			{
				// Untyped overload that casts the argument to BaseViewItem and delegates; an
				// argument of any other type raises InvalidCastException.
				return evaluate((BaseViewItem)obj);
			}
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 117, 120 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RemoveFavoriteTeamsAction(SideBarViewPart sidebar, BaseViewItem[] items)
			: base(sidebar, com.daltedor.sharepoint.sidebar.SideBarMessages.MenuRemove, "favorites", items)
		{
			setImageDescriptor(FabricImages.__n9386eeae35c796699525f7e6.getDescriptor(ImgType.General));
		}

		[LineNumberTable(34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isEnabled()
		{
			// The && short-circuits, so the predicate is applied to the items only when the base
			// action is already enabled.
			return base.isEnabled() && JColl.areAll(getBaseViewItems(), new RemovableTeamPredicate(this));
		}

		[LineNumberTable(new byte[] { 159, 132, 66, 103, 116, 106, 113, 234, 61, 233, 69, 127, 1 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doRun()
		{
			ArrayList arrayList = new ArrayList();
			BaseViewItem[] array = getBaseViewItems();
			foreach (BaseViewItem baseViewItem in array)
			{
				string id = baseViewItem.getId();
				// The cast depends on isEnabled having accepted only team items. Each id is both
				// written to the cache, with null and true, and collected for the single event
				// below.
				FavoriteTeamsAndChannelsHelper.updateFavoriteTeamsCache((Office365TeamViewItem)baseViewItem, id, null, true);
				arrayList.add(id);
			}
			// One event covers the whole selection: removing teams a and b sends ["a","b"] as the
			// first array, an empty second array, and true.
			FavoriteTeamsAndChannelsHelper.sendFavoriteTeamssEvent((string[])arrayList.toArray(new string[0]), new string[0], true);
		}
	}
}
