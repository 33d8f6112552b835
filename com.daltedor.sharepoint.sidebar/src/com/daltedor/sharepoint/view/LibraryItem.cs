/*
 * Presents a content library as a sidebar view item that supplies its tooltip, type, display name
 * and identity. Static helpers read boolean library flags from the node. The two-argument
 * constructor picks a tooltip pattern from the library icon string. The three-argument constructor
 * then fixes the pattern with the wrapped description appended, and protectedGetTooltipText
 * formats it with the name and may add a last-sync line. Search-node items are equal by access URL
 * and name. All other items are equal by site URL and library id.
 */
using java.lang;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.syncoffline;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.view
{
	public class LibraryItem : ViewItem
	{
		/// <summary>
		/// Each flag helper treats the library as a ContentNode and reports isTrue for one key.
		/// </summary>
		public static bool areVersionsEnabled(ContentLibrary lib)
		{
			return isTrue((ContentNode)lib, "library.schema.EnableVersioning");
		}

		public static bool areMinorVersionsEnabled(ContentLibrary lib)
		{
			return isTrue((ContentNode)lib, "library.schema.EnableMinorVersion");
		}

		public static bool requiresCheckout(ContentLibrary lib)
		{
			return isTrue((ContentNode)lib, "library.schema.RequireCheckout");
		}

		public static bool hasCommitRequiredFields(ContentLibrary lib)
		{
			return isTrue((ContentNode)lib, "library.HasCommitRequiredFields");
		}

		private static string getCustomListTooltipPattern(string libraryIcon)
		{
			
			// Only icons with the ListIcon prefix are mapped. For "ListIcon105" the suffix "105"
			// parses to 105, which gives ContactsTooltipPattern. Any other icon or unmatched id
			// returns null, and the constructor then falls back to the default pattern.
			if (JTextUtil.notEmpty(libraryIcon) && libraryIcon.StartsWith("ListIcon", System.StringComparison.Ordinal))
			{
				int id = Integer.parseInt(libraryIcon.Substring("ListIcon".Length));
				switch (id)
				{
					case 103:
					{
						return SideBarMessages.LinksTooltipPattern;
					}

					case 104:
					{
						return SideBarMessages.AnnouncementsTooltipPattern;
					}

					case 105:
					{
						return SideBarMessages.ContactsTooltipPattern;
					}

					case 107:
					{
						return SideBarMessages.TasksTooltipPattern;
					}

					case 1100:
					{
						return SideBarMessages.IssueTrackingTooltipPattern;
					}

					case 100:
					{
						return SideBarMessages.CustomListTooltipPattern;
					}
				}
			}
			return null;
		}

		public LibraryItem(ContentLibrary lib, ISiteConfiguration configuration, string tooltipPattern
			)
			: base(lib, configuration)
		{
			_lib = lib;
			// The pattern is the given one, or LibraryItemTooltipPattern through valOrDefault,
			// followed by the description passed through wrapDescriptionTooltip with 50. It is
			// built once here.
			_tooltipPattern = (new StringBuilder(JTextUtil.valOrDefault(tooltipPattern, SideBarMessages
				.LibraryItemTooltipPattern))).append(SiteItem.wrapDescriptionTooltip(lib.getString("library.schema.Description"
				), 50)).toString();
			return;
		}

		public virtual string getLastSync(bool refresh)
		{
			object
				 lastSync = _lib.getLastSync(refresh);
			// A missing sync time becomes "", which protectedGetTooltipText treats as having no
			// sync line.
			return null == lastSync ? "" : DateTimeConverter.formatDate(lastSync);
		}

		public override string getName()
		{
			// This name also feeds the tooltip and search-node equality, so right-to-left branding
			// affects both.
			return BrandingProvider.IsRightToLeft.isTrue(new object[0]) ? JTextUtil.useRightToLeftEmbedding(base
				.getName()) : base.getName();
		}

		public override ViewItemType getType()
		{
			// CustomList libraries report their own type, which also goes into the hash code.
			return getLibrary() is CustomList ? ViewItemType.CustomList : ViewItemType.Library;
		}

		public LibraryItem(ContentLibrary lib, ISiteConfiguration configuration)
			: this(lib, configuration, getCustomListTooltipPattern(lib.getString("library.LibraryIcon"
				)))
		{
			return;
		}

		public override bool canOpen()
		{
			// Virtual libraries can be opened even when the base check refuses.
			return  base.canOpen()||isTrue("library.IsVirtualLibrary");
		}

		protected internal override string protectedGetTooltipText(bool refresh)
		{
			// The sync line is added only for offline-synced URLs that have a non-empty sync time;
			// refresh is passed on to the library.
			if (OfflineSyncHelper.isSyncedOffline(getAccessUrl()))
			{
				string lastSync = getLastSync(refresh);
				if (JTextUtil.notEmpty(lastSync))
				{
					// The result is the formatted pattern, a newline, and then LastSyncTime
					// formatted with the sync time.
					return new StringBuilder(JTextUtil.format(_tooltipPattern, new object[] { getName
						() })).append("\n").append(JTextUtil.format(SideBarMessages.LastSyncTime, new object
						[] { lastSync })).toString();
				}
			}
			return JTextUtil.format(_tooltipPattern, new object[] { getName() });
		}

		public override bool equals(object obj)
		{
			if (obj == null || !(obj is LibraryItem))
			{
				return false;
			}
			LibraryItem other = (LibraryItem)obj;
			// The access-URL and name check applies only when both nodes are search nodes; mixed
			// pairs fall through to site URL and id.
			if (other.getContentNode() is SearchNode && getContentNode() is SearchNode)
			{
				if (getAccessUrl().Equals(other.getAccessUrl(), System.StringComparison.OrdinalIgnoreCase) && getName().Equals(other
					.getName()))
				{
					return true;
				}
				return false;
			}
			if (getSiteUrl().Equals(other.getSiteUrl(), System.StringComparison.OrdinalIgnoreCase) && getLibraryId().Equals(other
				.getLibraryId()))
			{
				return true;
			}
			return false;
		}

		protected internal override int protectedHashCode()
		{
			// Lowercasing the URL keeps hashes equal for site URLs that differ only in case, as
			// equals allows.
			return JTextUtil.getHashCode(new object[] { getType(), JTextUtil.toLower(getLibraryId
				()), JTextUtil.toLower(getSiteUrl()) });
		}

		protected internal string _tooltipPattern;

		protected internal ContentLibrary _lib;
	}
}
