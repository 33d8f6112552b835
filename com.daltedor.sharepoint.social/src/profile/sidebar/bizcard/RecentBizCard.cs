/*
 * Shows a business card for a user's most recent activity. It reads the last activity on the
 * user's profile, maps its numeric type to an icon, and places that icon to the left of the base
 * bottom-panel content. createBottomPanel wraps the base panel in a two-column container.
 * populateBottomPanel then adds the icon before the base content, so the icon takes the first
 * column. A type of 0, returned when there is no profile or no last activity, means no icon is
 * added.
 */
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.common.controls;
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	public class RecentBizCard : DynamicBizCard
	{
		private static readonly java.util.logging.Logger Log;

		private const string RecipientType = "RecipientType";

		/// <summary>
		/// Created on first use by getCallerId, which the static constructor calls while building
		/// Log.
		/// </summary>
		private static CallerID callerId;

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 108
		})]
		public RecentBizCard(com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo userInfo, org.eclipse.swt.events.SelectionListener nameSelectionListener, org.eclipse.swt.widgets.Composite parent) : base(userInfo, nameSelectionListener, parent)
		{
		}

		/// <summary>
		/// Returns 0 as a "nothing to show" marker when the profile is null or has no last
		/// activity; otherwise returns the activity's own type code unchanged.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 104, 100, 131, 104, 100, 127, 6,
			163
		})]
		public static int getActionType(com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo userInfo)
		{
			com.daltedor.contentlibrary.UserProfile2 profile = userInfo.getProfile2();
			if (profile == null)
			{
				return 0;
			}
			com.daltedor.obvaro.data.IActivity lastActivity = profile.getLastActivity();
			if (lastActivity == null)
			{
				RecentBizCard.Log.fine("No last activity for user " + userInfo.getDisplayName());
				return 0;
			}
			return lastActivity.getActivityType();
		}

		/// <summary>
		/// Types 1, 2 and 3 share one icon, 4 and 5 each have their own, and any other value,
		/// including 0 or negatives, gives null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 127, 0, 110, 110, 110, 110, 174
		})]
		public static Image getActionImage(int actionType)
		{
			switch (actionType)
			{
			case 4:
				return FabricImages.__n38d907d8024e7d6832e1d59e.getImage();
			case 2:
				return FabricImages.__n1677f28feaa8ac65f108594b.getImage();
			case 3:
				return FabricImages.__n1677f28feaa8ac65f108594b.getImage();
			case 1:
				return FabricImages.__n1677f28feaa8ac65f108594b.getImage();
			case 5:
				return FabricImages.__n40a2682abf3f14886c3021be.getImage();
			default:
				return null;
			}
		}

		/// <summary>
		/// Skips the label entirely for type 0. A nonzero type without a mapped icon, such as 9,
		/// still adds a label, whose image is null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 109, 100, 130, 104, 105, 104, 122
		})]
		private void createActionPicture(org.eclipse.swt.widgets.Composite c)
		{
			int actionType = RecentBizCard.getActionType(getUserInfo());
			if (actionType == 0)
			{
				return;
			}
			Image actionImage = RecentBizCard.getActionImage(actionType);
			Label label = new Label(c, SWT.NONE);
			label.setImage(actionImage);
			label.setLayoutData(new GridData(SWT.LEFT, SWT.CENTER, false, false));
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 135, 26
		})]
		static RecentBizCard()
		{
			RecentBizCard.Log = java.util.logging.Logger.getLogger(ClassLiteral<RecentBizCard>.Value.getName(), RecentBizCard.getCallerId());
		}

		/// <summary>
		/// The base panel is kept as the parent, and _bottomPanel is replaced by a two-column grid
		/// inside it that fills the available space. Later additions therefore go into the new
		/// grid.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 127, 66, 103, 124, 119
		})]
		protected internal override void createBottomPanel()
		{
			base.createBottomPanel();
			this._bottomPanel = new TightContainer(this._bottomPanel, SWT.NONE, 2, false, 0, 0);
			this._bottomPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
		}

		/// <summary>
		/// The icon is added first so that it lands in the first column of the two-column grid,
		/// ahead of the base content.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 162, 109, 105
		})]
		protected internal override void populateBottomPanel()
		{
			createActionPicture(this._bottomPanel);
			base.populateBottomPanel();
		}

		internal static CallerID getCallerId()
		{
			if (RecentBizCard.callerId == null)
			{
				RecentBizCard.callerId = new RecentBizCard.CallerIdImpl();
			}
			return RecentBizCard.callerId;
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
