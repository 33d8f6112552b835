/*
 * Represents one drilldown position, either a team alone or a team with one of its channels, as a
 * sidebar history entry. Navigating runs the base adapter's navigation first, then hands
 * JUIUtil.syncExec a runnable that asks the stored DrillDownTab to select the channel if one is
 * set, otherwise the team. The title and equality follow the same team-or-channel split.
 */
using System;
using IKVM.Attributes;
using java.lang;
using com.daltedor.common;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using org.eclipse.ui;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	public class DrilldownHistoryItem : IHistoryItem.Adapter
	{
		private DrillDownTab drillDownTab;

		private Office365TeamChannelViewItem channel;

		private IOffice365Group team;

		/// <summary>
		/// These static accessors let the nested NavigateRunnable read the private fields through
		/// its owner reference.
		/// </summary>
		internal static Office365TeamChannelViewItem accessChannel(DrilldownHistoryItem drilldownHistoryItem1)
		{
			return drilldownHistoryItem1.channel;
		}

		internal static DrillDownTab accessDrillDownTab(DrilldownHistoryItem drilldownHistoryItem1)
		{
			return drilldownHistoryItem1.drillDownTab;
		}

		internal static IOffice365Group accessTeam(DrilldownHistoryItem drilldownHistoryItem1)
		{
			return drilldownHistoryItem1.team;
		}

		/// <summary>
		/// A null channel means the entry stands for the team itself. The team is dereferenced
		/// unchecked by getTitle and equals, so it must not be null.
		/// </summary>
		public DrilldownHistoryItem(IOffice365Group team, Office365TeamChannelViewItem channel, DrillDownTab drillDownTab)
		{
			this.team = team;
			this.channel = channel;
			this.drillDownTab = drillDownTab;
		}

		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		public override void navigate(SideBarViewPart viewPart, IProgressMonitor monitor)
		{
			base.navigate(viewPart, monitor);
			JUIUtil.syncExec(new DrilldownHistoryItem.NavigateRunnable(this));
		}

		public override Image getIcon()
		{
			return FabricImages.TeamChannel.getImage();
		}

		public override string getTitle()
		{
			string result;
			// For example, team "Sales" with channel "General" gives "Sales > General", and
			// without a channel gives just "Sales".
			if (this.channel == null)
			{
				result = this.team.getDisplayName();
			}
			else
			{
				result = this.team.getDisplayName() + " > " + this.channel.getName();
			}
			return result;
		}

		public override bool isSocialServerRelated()
		{
			return true;
		}

		public override bool equals(object that)
		{
			bool result;
			if (that is DrilldownHistoryItem)
			{
				DrilldownHistoryItem drilldownHistoryItem = (DrilldownHistoryItem)that;
				// Team ids are compared ignoring case, and the entries match when both channels
				// are null or when this channel's id equals the other's ignoring case.
				if (java.lang.String.instancehelper_equalsIgnoreCase(((IOData)this.team).getId(), ((IOData)drilldownHistoryItem.team).getId()))
				{
					if (this.channel == null && drilldownHistoryItem.channel == null)
					{
						return true;
					}
					if (this.channel != null && java.lang.String.instancehelper_equalsIgnoreCase(this.channel.getId(), (drilldownHistoryItem.channel != null) ? drilldownHistoryItem.channel.getId() : ""))
					{
						return true;
					}
				}
				// Reached when the team ids differ or the channels do not match, including when
				// only one side has a channel.
				result = false;
			}
			else
			{
				result = false;
			}
			return result;
		}

		internal class NavigateRunnable : java.lang.Object, Runnable
		{
			internal DrilldownHistoryItem owner;

			internal NavigateRunnable(DrilldownHistoryItem owner)
			{
				this.owner = owner;
			}

			public virtual void run()
			{
				// Only the channel is passed to selectChannel; the team is used only when there is
				// no channel.
				if (DrilldownHistoryItem.accessChannel(this.owner) == null)
				{
					DrilldownHistoryItem.accessDrillDownTab(this.owner).selectTeam(DrilldownHistoryItem.accessTeam(this.owner));
				}
				else
				{
					DrilldownHistoryItem.accessDrillDownTab(this.owner).selectChannel(DrilldownHistoryItem.accessChannel(this.owner));
				}
			}
		}
	}
}
