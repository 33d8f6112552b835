/*
 * A Java-style enum of UI callouts and banners whose "already shown" flag is kept in the
 * CalloutManager configuration under the constant's name plus "_v1". The static constructor builds
 * the constants and fetches the info-tip bridge once. The show methods pack their arguments into a
 * positional string array for that bridge and do nothing when it is null. showBanner goes through
 * shouldShowOrMark, which writes the flag as it decides to show.
 * shouldNotificationShowMoreThanOnce counts calls in one shared counter instead.
 */
using ikvm.@internal;
using java.lang;

using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;

using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.services
{
	[System.Serializable]
	public sealed class NotificationsFactory : Enum
	{
		internal static NotificationsFactory _treeViewIntroCallout;

		internal static NotificationsFactory _teamsIntroFilesCallout;

		internal static NotificationsFactory _filterActionCallout;

		internal static NotificationsFactory _treeViewFavoritesCallout;

		internal static NotificationsFactory _sortCallout;

		internal static NotificationsFactory _autoEmailHeaderMappingCallout;

		internal static NotificationsFactory _teamsAutoMailHeaderMappingCallout;

		internal static NotificationsFactory _createdAutoMailHeaderMappingCallout;

		internal static NotificationsFactory _teamsNewCallout;

		internal static NotificationsFactory _shareToTeamsCallout;

		/// <summary>
		/// Suffix on every configuration key and callout id; changing it makes each callout look up
		/// keys that have not been stored yet.
		/// </summary>
		private const string notificationVersion = "_v1";

		/// <summary>
		/// Java format string, e.g. a point at (120, 45) becomes "{x=120,y=45}".
		/// </summary>
		private const string pointFormat = "{x=%d,y=%d}";

		private int NumOfShowCallout;

		/// <summary>
		/// Set once in the static constructor; when it is null, every show method returns without
		/// showing anything.
		/// </summary>
		private static IAdvancedInfoTip _infoTipManager;

		/// <summary>
		/// The ten constants in ordinal order; values() hands out copies of this array.
		/// </summary>
		private static NotificationsFactory[] _values;

		/// <summary>
		/// Does not read or write the shown flag itself, so callers decide whether to call it. The
		/// array positions are fixed: seventh "false" (no callback), tenth the slick value, last
		/// the key such as "SortCallout_v1". slick is a boxed java.lang.Boolean and is unboxed
		/// here, so a null value throws.
		/// </summary>
		public void showCallout(string title, string text, string buttonText, string hyperlinkText, string hyperlinkUrl, Point whereToShow, string tipLocation, Boolean slick)
		{
			string point = String.format(pointFormat, new object[]
			{
				Integer.valueOf(whereToShow.x),
				Integer.valueOf(whereToShow.y)
			});
			if (!object.ReferenceEquals(NotificationsFactory._infoTipManager, null))
			{
				NotificationsFactory._infoTipManager.handle(null, new string[]
				{
					title,
					text,
					point,
					tipLocation,
					hyperlinkText,
					hyperlinkUrl,
					"false",
					"",
					buttonText,
					Boolean.toString(slick.booleanValue()),
					new StringBuilder(String.valueOf(base.name())).append(notificationVersion).toString()
				});
			}
		}

		/// <summary>
		/// Same array as showCallout, but passes the action to the bridge and puts "true" in the
		/// seventh slot; slick is a plain bool here.
		/// </summary>
		public void showCalloutWithCallback(BridgeVoidCallback action, string title, string text, string buttonText, string hyperlinkText, string hyperlinkUrl, Point whereToShow, string tipLocation, bool slick)
		{
			string point = String.format(pointFormat, new object[]
			{
				Integer.valueOf(whereToShow.x),
				Integer.valueOf(whereToShow.y)
			});
			if (!object.ReferenceEquals(NotificationsFactory._infoTipManager, null))
			{
				NotificationsFactory._infoTipManager.handle(action, new string[]
				{
					title,
					text,
					point,
					tipLocation,
					hyperlinkText,
					hyperlinkUrl,
					"true",
					"",
					buttonText,
					Boolean.toString(slick),
					new StringBuilder(String.valueOf(base.name())).append(notificationVersion).toString()
				});
			}
		}

		private NotificationsFactory(string str, int i) : base(str, i)
		{
			this.NumOfShowCallout = 10;
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Check then mark: the first call writes "true" under the key and returns true, and later
		/// calls return false because the stored value no longer reads as false.
		/// </summary>
		private bool shouldShowOrMark()
		{
			bool result;
			if (this.shouldNotificationShow())
			{
				((BaseConfigurationElement)SidebarConfiguration.CalloutManager).setProperty(new StringBuilder(String.valueOf(base.toString())).append(notificationVersion).toString(), "true");
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool shouldNotificationShow()
		{
			// toString() is not overridden here, so this key matches the name()+"_v1" id the show
			// methods send, e.g. "TreeViewIntroCallout_v1".
			return JTextUtil.isFalse(((BaseConfigurationElement)SidebarConfiguration.CalloutManager).getProperty(new StringBuilder(String.valueOf(base.toString())).append(notificationVersion).toString()));
		}

		/// <summary>
		/// INSTANCE comes from its field initializer, which C# runs before this body, and it is not
		/// put into _values. The bridge is fetched last, after all constants exist.
		/// </summary>
		static NotificationsFactory()
		{
			NotificationsFactory._treeViewIntroCallout = new NotificationsFactory("TreeViewIntroCallout", 0);
			NotificationsFactory._teamsIntroFilesCallout = new NotificationsFactory("TeamsIntroFilesCallout", 1);
			NotificationsFactory._filterActionCallout = new NotificationsFactory("FilterActionCallout", 2);
			NotificationsFactory._treeViewFavoritesCallout = new NotificationsFactory("TreeViewFavoritesCallout", 3);
			NotificationsFactory._sortCallout = new NotificationsFactory("SortCallout", 4);
			NotificationsFactory._autoEmailHeaderMappingCallout = new NotificationsFactory("AutoEmailHeaderMappingCallout", 5);
			NotificationsFactory._teamsAutoMailHeaderMappingCallout = new NotificationsFactory("TeamsAutoMailHeaderMappingCallout", 6);
			NotificationsFactory._createdAutoMailHeaderMappingCallout = new NotificationsFactory("CreatedAutoMailHeaderMappingCallout", 7);
			NotificationsFactory._teamsNewCallout = new NotificationsFactory("TeamsNewCallout", 8);
			NotificationsFactory._shareToTeamsCallout = new NotificationsFactory("ShareToTeamsCallout", 9);
			NotificationsFactory._values = new NotificationsFactory[]
			{
				NotificationsFactory._treeViewIntroCallout,
				NotificationsFactory._teamsIntroFilesCallout,
				NotificationsFactory._filterActionCallout,
				NotificationsFactory._treeViewFavoritesCallout,
				NotificationsFactory._sortCallout,
				NotificationsFactory._autoEmailHeaderMappingCallout,
				NotificationsFactory._teamsAutoMailHeaderMappingCallout,
				NotificationsFactory._createdAutoMailHeaderMappingCallout,
				NotificationsFactory._teamsNewCallout,
				NotificationsFactory._shareToTeamsCallout
			};
			NotificationsFactory._infoTipManager = (IAdvancedInfoTip)(object)JUIUtil.getBridge(ClassLiteral<IAdvancedInfoTip>.Value);
		}

		/// <summary>
		/// The banner appears only while the constant's flag still reads false, and showing it
		/// marks the flag at once.
		/// </summary>
		public void showBanner(SideBarViewPart m_owner, string teamsIntroBanner)
		{
			if (this.shouldShowOrMark())
			{
				SidebarMessageUtil.showToolbarMessage(m_owner, teamsIntroBanner);
			}
		}

		/// <summary>
		/// The counter is one configuration value shared by all constants, not a flag per constant.
		/// It is raised on every call, even when nothing is shown because the bridge is null, so
		/// after ten calls in total (counter 0 to 9 shown) nothing shows again. This array has only
		/// nine entries, a fixed "Top" location and no slick value or id.
		/// </summary>
		public void shouldNotificationShowMoreThanOnce(Shell shell, string title, string text, string buttonText, string hyperlinkText, string hyperlinkUrl, Point whereToShow)
		{
			if (((BaseConfigurationElement)SidebarConfiguration.CalloutMoreThanOnce).getLong() < 10L && !object.ReferenceEquals(NotificationsFactory._infoTipManager, null))
			{
				string point = String.format(pointFormat, new object[]
				{
					Integer.valueOf(whereToShow.x),
					Integer.valueOf(whereToShow.y)
				});
				NotificationsFactory._infoTipManager.handle(null, new string[]
				{
					title,
					text,
					point,
					"Top",
					hyperlinkText,
					hyperlinkUrl,
					"false",
					"",
					buttonText
				});
			}
			((BaseConfigurationElement)SidebarConfiguration.CalloutMoreThanOnce).setValue(((BaseConfigurationElement)SidebarConfiguration.CalloutMoreThanOnce).getLong() + 1L);
		}

		/// <summary>
		/// Returns a copy, so callers cannot reorder or replace entries in the shared array.
		/// </summary>
		public static NotificationsFactory[] values()
		{
			NotificationsFactory[] result = new NotificationsFactory[NotificationsFactory._values.Length];
			System.Array.Copy(NotificationsFactory._values, result, NotificationsFactory._values.Length);
			return result;
		}

		/// <summary>
		/// Goes through Java's Enum.valueOf, so a name with no matching constant throws instead of
		/// returning null.
		/// </summary>
		public static NotificationsFactory valueOf(string str)
		{
			return (NotificationsFactory)(object)Enum.valueOf(ClassLiteral<NotificationsFactory>.Value, str);
		}

		public static NotificationsFactory TreeViewIntroCallout
		{
			get
			{
				return NotificationsFactory._treeViewIntroCallout;
			}
		}

		public static NotificationsFactory TeamsIntroFilesCallout
		{
			get
			{
				return NotificationsFactory._teamsIntroFilesCallout;
			}
		}

		public static NotificationsFactory FilterActionCallout
		{
			get
			{
				return NotificationsFactory._filterActionCallout;
			}
		}

		public static NotificationsFactory TreeViewFavoritesCallout
		{
			get
			{
				return NotificationsFactory._treeViewFavoritesCallout;
			}
		}

		public static NotificationsFactory SortCallout
		{
			get
			{
				return NotificationsFactory._sortCallout;
			}
		}

		public static NotificationsFactory AutoEmailHeaderMappingCallout
		{
			get
			{
				return NotificationsFactory._autoEmailHeaderMappingCallout;
			}
		}

		public static NotificationsFactory TeamsAutoMailHeaderMappingCallout
		{
			get
			{
				return NotificationsFactory._teamsAutoMailHeaderMappingCallout;
			}
		}

		public static NotificationsFactory CreatedAutoMailHeaderMappingCallout
		{
			get
			{
				return NotificationsFactory._createdAutoMailHeaderMappingCallout;
			}
		}

		public static NotificationsFactory TeamsNewCallout
		{
			get
			{
				return NotificationsFactory._teamsNewCallout;
			}
		}

		public static NotificationsFactory ShareToTeamsCallout
		{
			get
			{
				return NotificationsFactory._shareToTeamsCallout;
			}
		}

		// Names the compiled callers use for the callouts above (tree view intro, tree view
		// favorites, sort, teams and plain mail header mapping, teams new).
		public static NotificationsFactory iou => _treeViewIntroCallout;
		public static NotificationsFactory iox => _treeViewFavoritesCallout;
		public static NotificationsFactory ioy => _sortCallout;
		public static NotificationsFactory ipb => _teamsAutoMailHeaderMappingCallout;
		public static NotificationsFactory ipd => _teamsNewCallout;
		public static NotificationsFactory __nc518845ca4d5034b427fa92c => _autoEmailHeaderMappingCallout;

		// A general callout the callers show under this name.
		private static readonly NotificationsFactory _instanceCallout = new NotificationsFactory("INSTANCE", 10);
		public static NotificationsFactory INSTANCE => _instanceCallout;

		/// <summary>
		/// Mirrors the ten constants by ordinal, 0 to 9; INSTANCE has no member here.
		/// </summary>
		[System.Serializable]
		public enum __Enum
		{
			TreeViewIntroCallout,
			TeamsIntroFilesCallout,
			FilterActionCallout,
			TreeViewFavoritesCallout,
			SortCallout,
			AutoEmailHeaderMappingCallout,
			TeamsAutoMailHeaderMappingCallout,
			CreatedAutoMailHeaderMappingCallout,
			TeamsNewCallout,
			ShareToTeamsCallout
		}
	}
}
