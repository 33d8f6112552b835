/*
 * Turns actions run in the sidebar into analytics events. onRun reads the action's info, builds a
 * UserAction, or a UserActionWithAttribue when a real attribute is set, and passes it to
 * MixpanelGate.Track. TreeExpandTracker listens to single-column tree views and registers a
 * TrackableAction for each expanded item.
 */
using System;
using java.lang;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using com.daltedor.usagelogs;
using org.eclipse.swt.events;

namespace com.daltedor.sharepoint.sidebar.mixpanel
{
	public class MixpanelUserActionTracker : java.lang.Object, TrackableActionInvoked
	{
		public class TreeExpandTracker : SidebarTableEventsHandler.Adapter, TreeListener
		{
			public TreeExpandTracker() : base()
			{
			}

			public override void onInit(SidebarModel model, bool hrrView, DocumentsViewer viewer)
			{
				// Hooks the listener only for single-column tree providers; other views get no
				// expand tracking.
				if (viewer.getContentProvider() is SidebarTableContentProvider.BaseSingleColumnTreeProvider)
				{
					viewer.getTree().addTreeListener(this);
				}
			}

			public virtual void treeExpanded(TreeEvent e)
			{
				// Skips expansions whose item is missing or carries data that is not a
				// BaseViewItem.
				if (e.item != null && e.item.getData() is BaseViewItem)
				{
					TrackableAction.register(ActionInformation.ActionNames.clg, ActionInformation.ActionType.clo, true, new BaseViewItem[]
					{
						(BaseViewItem)e.item.getData()
					});
				}
			}

			public virtual void treeCollapsed(TreeEvent e)
			{
			}
		}

		public MixpanelUserActionTracker() : base()
		{
		}

		public virtual void onRun(TrackableAction action)
		{
			TrackableAction.Info info = action.getInfo();
			// Actions of item type cms, and actions without an action type, produce no event.
			if (info.itemType == ActionInformation.ItemType.cms || info.actionType == null)
			{
				return;
			}
			UserAction x;
			// The attribute event is used only when the attribute is neither null nor cjx.
			if (info.actionAttribute != ActionInformation.ActionAttribute.cjx && info.actionAttribute != null)
			{
				x = new UserActionWithAttribue();
				((UserActionWithAttribue)x).Attribute = info.actionAttribute.toTitleString();
			}
			else
			{
				x = new UserAction();
			}
			x.setMarketingEvent(info.marketingEvent);
			// With complexName clu, the event's complex name stays unset.
			if (info.complexName != ActionInformation.ComplexName.clu)
			{
				x.setComplexName(info.complexName.toTitleString());
			}
			((ExlicitNamedEvent)x).setName(info.name);
			if (info.itemType != null)
			{
				x.ItemType = info.itemType.toTitleString();
			}
			if (info.actionType != null)
			{
				x.ActionType = info.actionType.toString();
			}
			MixpanelGate.Track(x);
		}
	}
}
