/*
 * Defines a set of named image constants built on java.lang.Enum, each tied to one of three
 * loaders (Icon, Filetype, Internal) and a default size of 16, and turns every request into a call
 * on ImgCache. Callers ask a constant for an SWT Image or a JFace ImageDescriptor, and the shorter
 * overloads fill in size -1, ImgType.General and enabled true. The constant then replaces any size
 * of zero or below with its own size and hands its name to its FabricImageType. That loader wraps
 * the ImgCache call in a runnable run through JUIUtil.syncExec, and descriptors are built from the
 * image it returns. Small key objects fix a size, a menu type or a toolbar type for later use,
 * string lookups go through valueFrom, which logs and returns null for unknown names, and toColor
 * caches a recolored copy of the default image.
 */
using System;

namespace com.daltedor.common
{
	using java.lang;
	using java.text;
	using java.util;
	using com.daltedor.common;
	using org.eclipse.jface.resource;
	using org.eclipse.swt.graphics;
	using ikvm.@internal;

	/// <summary>
	/// This enum includes the references to the fabric icons. 
	/// <br>FabricImages are organized under FabricImageType groups and the FabricImages with the same FabricImageType will point to same content folder.</br>
	/// </summary>
	[global::System.Serializable]sealed public partial class FabricImages : java.lang.Enum, ImageKey
	{
		/// <summary>
		/// One static field per constant. The static constructor assigns each field once, with its
		/// name and ordinal, and the public properties below only read it. The ordinals run from 0
		/// to 200 in declaration order. Enum.valueOf matches the name string passed to the
		/// constructor, which here equals the field name without its underscore, so renaming a
		/// field alone does not change the key that string lookups must use.
		/// </summary>
		private static FabricImages _Add;
		private static FabricImages _AddFavorite;
		private static FabricImages _AddFriend;
		/// <summary>
		/// The trailing 8 belongs to the name only. Like every constant built in the static
		/// constructor, this one gets the default size of 16, so getImage() asks its loader for 16
		/// unless the caller passes a positive size. The same holds for the names ending in 12 or
		/// 16 and for the numbered ListIcon and ListItemIcon names.
		/// </summary>
		private static FabricImages _ArrowDownRight8;
		private static FabricImages _ArrowTallDownRight;
		private static FabricImages _Ascending;
		private static FabricImages _Attach;
		private static FabricImages _AllApps;
		private static FabricImages _Unfavorite;
		private static FabricImages _Back;
		private static FabricImages _Boards;
		private static FabricImages _BlockContact;
		private static FabricImages _Blocked;
		private static FabricImages _Calendar;
		private static FabricImages _Cancel;
		private static FabricImages _CaretBottomRightSolid8;
		private static FabricImages _CaretDown8;
		private static FabricImages _CaretDownSolid8;
		private static FabricImages _CaretLeft8;
		private static FabricImages _CaretRight8;
		private static FabricImages _CaretSolidDown;
		private static FabricImages _CaretSolidLeft;
		private static FabricImages _CaretSolidRight;
		private static FabricImages _CaretSolidUp;
		private static FabricImages _CaretUp8;
		private static FabricImages _Chat;
		private static FabricImages _ChatInviteFriend;
		private static FabricImages _CheckboxComposite;
		private static FabricImages _CheckedOutByOther12;
		private static FabricImages _CheckedOutByYou12;
		private static FabricImages _CheckMark;
		private static FabricImages _BrowserTab;
		private static FabricImages _ChevronDownMed;
		private static FabricImages _ChevronDownSmall;
		private static FabricImages _ChevronRightMed;
		private static FabricImages _ChevronUpMed;
		private static FabricImages _ChevronUpSmall;
		private static FabricImages _ChromeClose;
		private static FabricImages _CircleAddition;
		private static FabricImages _CircleMultiply;
		private static FabricImages _Clear;
		private static FabricImages _ClearFilter;
		private static FabricImages _CloudAdd;
		private static FabricImages _CollapseContent;
		private static FabricImages _CollapseContentSingle;
		private static FabricImages _Comment;
		private static FabricImages _CommentAdd;
		private static FabricImages _CommentUrgent;
		private static FabricImages _Communications;
		private static FabricImages _Contact;
		private static FabricImages _ContactCard;
		private static FabricImages _ContactInfo;
		private static FabricImages _Copy;
		private static FabricImages _CRMReport;
		private static FabricImages _CustomList;
		private static FabricImages _Cut;
		private static FabricImages _DateTime;
		private static FabricImages _Delete;
		private static FabricImages _Descending;
		private static FabricImages _DocLibraryLink;
		private static FabricImages _Document;
		private static FabricImages _DocumentApproval;
		private static FabricImages _Documentation;
		private static FabricImages _DocumentManagement;
		private static FabricImages _DocumentReply;
		private static FabricImages _DocumentSearch;
		private static FabricImages _DocSet;
		private static FabricImages _DoubleChevronLeft8;
		private static FabricImages _DoubleChevronRight8;
		private static FabricImages _Down;
		private static FabricImages _DownArrowCircled;
		private static FabricImages _Edit;
		private static FabricImages _EMI;
		private static FabricImages _EngineeringGroup;
		private static FabricImages _EntryView;
		private static FabricImages _Error;
		private static FabricImages _ExploreContentSingle;
		private static FabricImages _ExploreContent;
		private static FabricImages _FabricFolderSearch;
		private static FabricImages _FabricMovetoFolder;
		private static FabricImages _FabricNewFolder;
		private static FabricImages _FabricSyncFolder;
		private static FabricImages _Favicon;
		private static FabricImages _FavoriteStar;
		private static FabricImages _FavoriteList;
		private static FabricImages _FavoriteStarFill;
		private static FabricImages _FavoriteTeam;
		private static FabricImages _FavoriteTeamChannel;
		private static FabricImages _FileComment;
		private static FabricImages _Filter;
		private static FabricImages _FilterSolid;
		private static FabricImages _Folder;
		private static FabricImages _FolderHorizontal;
		private static FabricImages _Forward;
		private static FabricImages _FullHistory;
		private static FabricImages _Globe;
		private static FabricImages _Group;
		private static FabricImages _GroupedAscending;
		private static FabricImages _History;
		private static FabricImages _Home;
		private static FabricImages _InfoSolidBlue;
		private static FabricImages _Link;
		private static FabricImages _ListIcon100;
		private static FabricImages _ListIcon103;
		private static FabricImages _ListIcon104;
		private static FabricImages _ListIcon105;
		private static FabricImages _ListIcon107;
		private static FabricImages _ListIcon171;
		private static FabricImages _ListIcon1100;
		private static FabricImages _ListItemIcon100;
		private static FabricImages _ListItemIcon103;
		private static FabricImages _ListItemIcon104;
		private static FabricImages _ListItemIcon105;
		private static FabricImages _ListItemIcon107;
		private static FabricImages _ListItemIcon171;
		private static FabricImages _ListItemIcon1100;
		private static FabricImages _LocationDot;
		private static FabricImages _LockSolid;
		private static FabricImages _Mail;
		private static FabricImages _MailCheck;
		private static FabricImages _MailForward;
		private static FabricImages _MailForwardMirrored;
		private static FabricImages _MailRepeat;
		private static FabricImages _MailSolid;
		private static FabricImages _MiniLink;
		private static FabricImages _More;
		private static FabricImages _MoreVertical;
		private static FabricImages _MoveToFolder;
		private static FabricImages _OneDriveAdd;
		private static FabricImages _OneDriveLogo;
		private static FabricImages _OpenFolderHorizontal;
		private static FabricImages _Org;
		private static FabricImages _Page;
		private static FabricImages _PageAdd;
		private static FabricImages _PageCheckedin;
		private static FabricImages _PageCheckedOut;
		private static FabricImages _PageEdit;
		private static FabricImages _People;
		private static FabricImages _Phone;
		private static FabricImages _PostUpdate;
		private static FabricImages _PlayResume;
		private static FabricImages _ProfileSearch;
		private static FabricImages _ProgressRingDots;
		private static FabricImages _QueryList;
		private static FabricImages _RadioBtnOff;
		private static FabricImages _RadioBtnOn;
		private static FabricImages _RadioBullet;
		private static FabricImages _Ratings;
		private static FabricImages _Recent;
		private static FabricImages _RecentDocLibrary;
		private static FabricImages _RecentDocSet;
		private static FabricImages _RecentFolder;
		private static FabricImages _Refresh;
		private static FabricImages _Relationship;
		private static FabricImages _Rename;
		private static FabricImages _Save;
		private static FabricImages _SaveAs;
		private static FabricImages _Search;
		private static FabricImages _SearchAndApps;
		private static FabricImages _SearchLeft;
		private static FabricImages _Settings;
		private static FabricImages _Share;
		private static FabricImages _SharePointLogo;
		private static FabricImages _SharePointLogoFollowed;
		private static FabricImages _SharePointLogoLink;
		private static FabricImages _SharePointLogoLocal;
		private static FabricImages _SingleColumnEdit;
		private static FabricImages _SiteScan;
		private static FabricImages _Sort;
		private static FabricImages _StatusCircleErrorX;
		private static FabricImages _StockDown;
		private static FabricImages _Streaming;
		private static FabricImages _SyncFolder;
		private static FabricImages _SyncToPC;
		private static FabricImages _Tag;
		private static FabricImages _TagSolid;
		private static FabricImages _TaskGroup;
		private static FabricImages _TaskSolid;
		private static FabricImages _TeamChannel;
		private static FabricImages _TeamPrivateChannel;
		private static FabricImages _TeamSharedChannel;
		private static FabricImages _TeamsLogo;
		private static FabricImages _TeamsLogo16;
		private static FabricImages _TeamsLogoInverse;
		private static FabricImages _TeamsWhite;
		private static FabricImages _TestSuite;
		private static FabricImages _TextDocument;
		private static FabricImages _TextDocumentShared;
		private static FabricImages _TopTopics;
		private static FabricImages _UnsyncFolder;
		private static FabricImages _Up;
		private static FabricImages _Upload;
		private static FabricImages _UserFollowed;
		private static FabricImages _Video;
		private static FabricImages _ViewDashboard;
		private static FabricImages _WaffleOffice365;
		private static FabricImages _Warning;
		private static FabricImages _WebPublish;
		private static FabricImages _YammerLogo;
		private static FabricImages _arrow;
		private static FabricImages _searchWhite;

		/// <summary>
		/// Add icon
		/// </summary>
		public static FabricImages Add
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Each property returns the field set in the static constructor. C# runs that
				// constructor before any static member is first used, so code outside it always
				// gets the built instance. The allValues array is filled through these properties,
				// after the fields have been assigned.
				return FabricImages._Add;
			}
		}
		/// <summary>
		/// AddFavorite icon
		/// </summary>
		public static FabricImages AddFavorite
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._AddFavorite;
			}
		}
		/// <summary>
		/// AddFriend icon
		/// </summary>
		public static FabricImages AddFriend
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._AddFriend;
			}
		}
		/// <summary>
		/// ArrowDownRight8 icon
		/// </summary>
		public static FabricImages ArrowDownRight8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ArrowDownRight8;
			}
		}
		/// <summary>
		/// ArrowTallDownRight icon
		/// </summary>
		public static FabricImages ArrowTallDownRight
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ArrowTallDownRight;
			}
		}
		/// <summary>
		/// Ascending icon
		/// </summary>
		public static FabricImages Ascending
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Ascending;
			}
		}
		/// <summary>
		/// Attach icon
		/// </summary>
		public static FabricImages Attach
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Attach;
			}
		}
		/// <summary>
		/// AllApps icon
		/// </summary>
		public static FabricImages AllApps
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._AllApps;
			}
		}
		/// <summary>
		/// Unfavorite icon
		/// </summary>
		public static FabricImages Unfavorite
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Unfavorite;
			}
		}
		/// <summary>
		/// Back icon
		/// </summary>
		public static FabricImages Back
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Back;
			}
		}
		/// <summary>
		/// Boards icon
		/// </summary>
		public static FabricImages Boards
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Boards;
			}
		}
		/// <summary>
		/// BlockContact icon
		/// </summary>
		public static FabricImages BlockContact
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._BlockContact;
			}
		}
		/// <summary>
		/// Blocked icon
		/// </summary>
		public static FabricImages Blocked
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Blocked;
			}
		}
		/// <summary>
		/// Calendar icon
		/// </summary>
		public static FabricImages Calendar
		{
			// Inside this class the simple name Calendar refers to this property and not to
			// java.util.Calendar from the using list, so code here that needs the Java type must
			// write it out in full.
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Calendar;
			}
		}
		/// <summary>
		/// Cancel icon
		/// </summary>
		public static FabricImages Cancel
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Cancel;
			}
		}
		/// <summary>
		/// CaretBottomRightSolid8 icon
		/// </summary>
		public static FabricImages CaretBottomRightSolid8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretBottomRightSolid8;
			}
		}
		/// <summary>
		/// CaretDown8 icon
		/// </summary>
		public static FabricImages CaretDown8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretDown8;
			}
		}
		/// <summary>
		/// CaretDownSolid8 icon
		/// </summary>
		public static FabricImages CaretDownSolid8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretDownSolid8;
			}
		}
		/// <summary>
		/// CaretLeft8 icon
		/// </summary>
		public static FabricImages CaretLeft8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretLeft8;
			}
		}
		/// <summary>
		/// CaretRight8 icon
		/// </summary>
		public static FabricImages CaretRight8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretRight8;
			}
		}
		/// <summary>
		/// CaretSolidDown icon
		/// </summary>
		public static FabricImages CaretSolidDown
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretSolidDown;
			}
		}
		/// <summary>
		/// CaretSolidLeft icon
		/// </summary>
		public static FabricImages CaretSolidLeft
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretSolidLeft;
			}
		}
		/// <summary>
		/// CaretSolidRight icon
		/// </summary>
		public static FabricImages CaretSolidRight
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretSolidRight;
			}
		}
		/// <summary>
		/// CaretSolidUp icon
		/// </summary>
		public static FabricImages CaretSolidUp
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretSolidUp;
			}
		}
		/// <summary>
		/// CaretUp8 icon
		/// </summary>
		public static FabricImages CaretUp8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CaretUp8;
			}
		}
		/// <summary>
		/// Chat icon
		/// </summary>
		public static FabricImages Chat
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Chat;
			}
		}
		/// <summary>
		/// ChatInviteFriend icon
		/// </summary>
		public static FabricImages ChatInviteFriend
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChatInviteFriend;
			}
		}
		/// <summary>
		/// CheckboxComposite icon
		/// </summary>
		public static FabricImages CheckboxComposite
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CheckboxComposite;
			}
		}
		/// <summary>
		/// CheckedOutByOther12 icon
		/// </summary>
		public static FabricImages CheckedOutByOther12
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CheckedOutByOther12;
			}
		}
		/// <summary>
		/// CheckedOutByYou12 icon
		/// </summary>
		public static FabricImages CheckedOutByYou12
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CheckedOutByYou12;
			}
		}
		/// <summary>
		/// CheckMark icon
		/// </summary>
		public static FabricImages CheckMark
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CheckMark;
			}
		}
		/// <summary>
		/// BrowserTab icon
		/// </summary>
		public static FabricImages BrowserTab
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._BrowserTab;
			}
		}
		/// <summary>
		/// ChevronDownMed icon
		/// </summary>
		public static FabricImages ChevronDownMed
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChevronDownMed;
			}
		}
		/// <summary>
		/// ChevronDownSmall icon
		/// </summary>
		public static FabricImages ChevronDownSmall
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChevronDownSmall;
			}
		}
		/// <summary>
		/// ChevronRightMed icon
		/// </summary>
		public static FabricImages ChevronRightMed
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChevronRightMed;
			}
		}
		/// <summary>
		/// ChevronUpMed icon
		/// </summary>
		public static FabricImages ChevronUpMed
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChevronUpMed;
			}
		}
		/// <summary>
		/// ChevronUpSmall icon
		/// </summary>
		public static FabricImages ChevronUpSmall
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChevronUpSmall;
			}
		}
		/// <summary>
		/// ChromeClose icon
		/// </summary>
		public static FabricImages ChromeClose
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ChromeClose;
			}
		}
		/// <summary>
		/// CircleAddition icon
		/// </summary>
		public static FabricImages CircleAddition
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CircleAddition;
			}
		}
		/// <summary>
		/// CircleMultiply icon
		/// </summary>
		public static FabricImages CircleMultiply
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CircleMultiply;
			}
		}
		/// <summary>
		/// Clear icon
		/// </summary>
		public static FabricImages Clear
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Clear;
			}
		}
		/// <summary>
		/// ClearFilter icon
		/// </summary>
		public static FabricImages ClearFilter
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ClearFilter;
			}
		}
		/// <summary>
		/// CloudAdd icon
		/// </summary>
		public static FabricImages CloudAdd
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CloudAdd;
			}
		}
		/// <summary>
		/// CollapseContent icon
		/// </summary>
		public static FabricImages CollapseContent
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CollapseContent;
			}
		}
		/// <summary>
		/// CollapseContentSingle icon
		/// </summary>
		public static FabricImages CollapseContentSingle
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CollapseContentSingle;
			}
		}
		/// <summary>
		/// Comment icon
		/// </summary>
		public static FabricImages Comment
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Comment;
			}
		}
		/// <summary>
		/// CommentAdd icon
		/// </summary>
		public static FabricImages CommentAdd
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CommentAdd;
			}
		}
		/// <summary>
		/// CommentUrgent icon
		/// </summary>
		public static FabricImages CommentUrgent
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CommentUrgent;
			}
		}
		/// <summary>
		/// Communications icon
		/// </summary>
		public static FabricImages Communications
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Communications;
			}
		}
		/// <summary>
		/// Contact icon
		/// </summary>
		public static FabricImages Contact
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Contact;
			}
		}
		/// <summary>
		/// ContactCard icon
		/// </summary>
		public static FabricImages ContactCard
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ContactCard;
			}
		}
		/// <summary>
		/// ContactInfo icon
		/// </summary>
		public static FabricImages ContactInfo
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ContactInfo;
			}
		}
		/// <summary>
		/// Copy icon
		/// </summary>
		public static FabricImages Copy
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Copy;
			}
		}
		/// <summary>
		/// CRMReport icon
		/// </summary>
		public static FabricImages CRMReport
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CRMReport;
			}
		}
		/// <summary>
		/// CustomList icon
		/// </summary>
		public static FabricImages CustomList
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._CustomList;
			}
		}
		/// <summary>
		/// Cut icon
		/// </summary>
		public static FabricImages Cut
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Cut;
			}
		}
		/// <summary>
		/// DateTime icon
		/// </summary>
		public static FabricImages DateTime
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Inside this class the simple name DateTime refers to this property, so any use
				// of System.DateTime in this class must be written out in full.
				return FabricImages._DateTime;
			}
		}
		/// <summary>
		/// Delete icon
		/// </summary>
		public static FabricImages Delete
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Delete;
			}
		}
		/// <summary>
		/// Descending icon
		/// </summary>
		public static FabricImages Descending
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Descending;
			}
		}
		/// <summary>
		/// DocLibraryLink icon
		/// </summary>
		public static FabricImages DocLibraryLink
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DocLibraryLink;
			}
		}
		/// <summary>
		/// Document icon
		/// </summary>
		public static FabricImages Document
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Document;
			}
		}
		/// <summary>
		/// DocumentApproval icon
		/// </summary>
		public static FabricImages DocumentApproval
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DocumentApproval;
			}
		}
		/// <summary>
		/// Documentation icon
		/// </summary>
		public static FabricImages Documentation
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Documentation;
			}
		}
		/// <summary>
		/// DocumentManagement icon
		/// </summary>
		public static FabricImages DocumentManagement
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DocumentManagement;
			}
		}
		/// <summary>
		/// DocumentReply icon
		/// </summary>
		public static FabricImages DocumentReply
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DocumentReply;
			}
		}
		/// <summary>
		/// DocumentSearch icon
		/// </summary>
		public static FabricImages DocumentSearch
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DocumentSearch;
			}
		}
		/// <summary>
		/// DocSet icon
		/// </summary>
		public static FabricImages DocSet
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// DocSet is one of the two constants built with the Filetype loader, the other
				// being Folder. Its name reaches ImgCache.getFileTypeImage as the file-type
				// string, not ImgCache.getIconImage.
				return FabricImages._DocSet;
			}
		}
		/// <summary>
		/// DoubleChevronLeft8 icon
		/// </summary>
		public static FabricImages DoubleChevronLeft8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DoubleChevronLeft8;
			}
		}
		/// <summary>
		/// DoubleChevronRight8 icon
		/// </summary>
		public static FabricImages DoubleChevronRight8
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DoubleChevronRight8;
			}
		}
		/// <summary>
		/// Down icon
		/// </summary>
		public static FabricImages Down
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Down;
			}
		}
		/// <summary>
		/// DownArrowCircled icon
		/// </summary>
		public static FabricImages DownArrowCircled
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._DownArrowCircled;
			}
		}
		/// <summary>
		/// Edit icon
		/// </summary>
		public static FabricImages Edit
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Edit;
			}
		}
		/// <summary>
		/// EMI icon
		/// </summary>
		public static FabricImages EMI
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._EMI;
			}
		}
		/// <summary>
		/// EngineeringGroup icon
		/// </summary>
		public static FabricImages EngineeringGroup
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._EngineeringGroup;
			}
		}
		/// <summary>
		/// EntryView icon
		/// </summary>
		public static FabricImages EntryView
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._EntryView;
			}
		}
		/// <summary>
		/// Error icon
		/// </summary>
		public static FabricImages Error
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Inside this class the simple name Error refers to this property and not to
				// java.lang.Error, which is imported by the java.lang using, so the Java type must
				// be qualified here.
				return FabricImages._Error;
			}
		}
		/// <summary>
		/// ExploreContentSingle icon
		/// </summary>
		public static FabricImages ExploreContentSingle
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ExploreContentSingle;
			}
		}
		/// <summary>
		/// ExploreContent icon
		/// </summary>
		public static FabricImages ExploreContent
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ExploreContent;
			}
		}
		/// <summary>
		/// FabricFolderSearch icon
		/// </summary>
		public static FabricImages FabricFolderSearch
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FabricFolderSearch;
			}
		}
		/// <summary>
		/// FabricMovetoFolder icon
		/// </summary>
		public static FabricImages FabricMovetoFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FabricMovetoFolder;
			}
		}
		/// <summary>
		/// FabricNewFolder icon
		/// </summary>
		public static FabricImages FabricNewFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FabricNewFolder;
			}
		}
		/// <summary>
		/// FabricSyncFolder icon
		/// </summary>
		public static FabricImages FabricSyncFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FabricSyncFolder;
			}
		}
		/// <summary>
		/// Favicon icon
		/// </summary>
		public static FabricImages Favicon
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Favicon;
			}
		}
		/// <summary>
		/// FavoriteStar icon
		/// </summary>
		public static FabricImages FavoriteStar
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FavoriteStar;
			}
		}
		/// <summary>
		/// FavoriteList icon
		/// </summary>
		public static FabricImages FavoriteList
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FavoriteList;
			}
		}
		/// <summary>
		/// FavoriteStarFill icon
		/// </summary>
		public static FabricImages FavoriteStarFill
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FavoriteStarFill;
			}
		}
		/// <summary>
		/// FavoriteTeam icon
		/// </summary>
		public static FabricImages FavoriteTeam
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FavoriteTeam;
			}
		}
		/// <summary>
		/// FavoriteTeamChannel icon
		/// </summary>
		public static FabricImages FavoriteTeamChannel
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FavoriteTeamChannel;
			}
		}
		/// <summary>
		/// FileComment icon
		/// </summary>
		public static FabricImages FileComment
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FileComment;
			}
		}
		/// <summary>
		/// Filter icon
		/// </summary>
		public static FabricImages Filter
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Filter;
			}
		}
		/// <summary>
		/// FilterSolid icon
		/// </summary>
		public static FabricImages FilterSolid
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FilterSolid;
			}
		}
		/// <summary>
		/// Folder icon
		/// </summary>
		public static FabricImages Folder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Folder uses the Filetype loader, while FolderHorizontal and OpenFolderHorizontal
				// use the Icon loader. The names look alike, but they reach different ImgCache
				// methods.
				return FabricImages._Folder;
			}
		}
		/// <summary>
		/// FolderHorizontal icon
		/// </summary>
		public static FabricImages FolderHorizontal
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FolderHorizontal;
			}
		}
		/// <summary>
		/// Forward icon
		/// </summary>
		public static FabricImages Forward
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Forward;
			}
		}
		/// <summary>
		/// FullHistory icon
		/// </summary>
		public static FabricImages FullHistory
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._FullHistory;
			}
		}
		/// <summary>
		/// Globe icon
		/// </summary>
		public static FabricImages Globe
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Globe;
			}
		}
		/// <summary>
		/// Group icon
		/// </summary>
		public static FabricImages Group
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Group;
			}
		}
		/// <summary>
		/// GroupedAscending icon
		/// </summary>
		public static FabricImages GroupedAscending
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._GroupedAscending;
			}
		}
		/// <summary>
		/// History icon
		/// </summary>
		public static FabricImages History
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._History;
			}
		}
		/// <summary>
		/// Home icon
		/// </summary>
		public static FabricImages Home
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Home;
			}
		}
		/// <summary>
		/// InfoSolidBlue icon
		/// </summary>
		public static FabricImages InfoSolidBlue
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._InfoSolidBlue;
			}
		}
		/// <summary>
		/// Link icon
		/// </summary>
		public static FabricImages Link
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Link;
			}
		}
		/// <summary>
		/// ListIcon100 icon
		/// </summary>
		public static FabricImages ListIcon100
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// All fourteen ListIcon and ListItemIcon constants use the Internal loader, so
				// their names go to ImgCache.getInternalIconImage. The numbers in the names do not
				// affect size or ordinal.
				return FabricImages._ListIcon100;
			}
		}
		/// <summary>
		/// ListIcon103 icon
		/// </summary>
		public static FabricImages ListIcon103
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListIcon103;
			}
		}
		/// <summary>
		/// ListIcon104 icon
		/// </summary>
		public static FabricImages ListIcon104
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListIcon104;
			}
		}
		/// <summary>
		/// ListIcon105 icon
		/// </summary>
		public static FabricImages ListIcon105
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListIcon105;
			}
		}
		/// <summary>
		/// ListIcon107 icon
		/// </summary>
		public static FabricImages ListIcon107
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListIcon107;
			}
		}
		/// <summary>
		/// ListIcon171 icon
		/// </summary>
		public static FabricImages ListIcon171
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListIcon171;
			}
		}
		/// <summary>
		/// ListIcon1100 icon
		/// </summary>
		public static FabricImages ListIcon1100
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListIcon1100;
			}
		}
		/// <summary>
		/// ListItemIcon100 icon
		/// </summary>
		public static FabricImages ListItemIcon100
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon100;
			}
		}
		/// <summary>
		/// ListItemIcon103 icon
		/// </summary>
		public static FabricImages ListItemIcon103
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon103;
			}
		}
		/// <summary>
		/// ListItemIcon104 icon
		/// </summary>
		public static FabricImages ListItemIcon104
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon104;
			}
		}
		/// <summary>
		/// ListItemIcon105 icon
		/// </summary>
		public static FabricImages ListItemIcon105
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon105;
			}
		}
		/// <summary>
		/// ListItemIcon107 icon
		/// </summary>
		public static FabricImages ListItemIcon107
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon107;
			}
		}
		/// <summary>
		/// ListItemIcon171 icon
		/// </summary>
		public static FabricImages ListItemIcon171
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon171;
			}
		}
		/// <summary>
		/// ListItemIcon1100 icon
		/// </summary>
		public static FabricImages ListItemIcon1100
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ListItemIcon1100;
			}
		}
		/// <summary>
		/// LocationDot icon
		/// </summary>
		public static FabricImages LocationDot
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._LocationDot;
			}
		}
		/// <summary>
		/// LockSolid icon
		/// </summary>
		public static FabricImages LockSolid
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._LockSolid;
			}
		}
		/// <summary>
		/// Mail icon
		/// </summary>
		public static FabricImages Mail
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Mail;
			}
		}
		/// <summary>
		/// MailCheck icon
		/// </summary>
		public static FabricImages MailCheck
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MailCheck;
			}
		}
		/// <summary>
		/// MailForward icon
		/// </summary>
		public static FabricImages MailForward
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MailForward;
			}
		}
		/// <summary>
		/// MailForwardMirrored icon
		/// </summary>
		public static FabricImages MailForwardMirrored
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MailForwardMirrored;
			}
		}
		/// <summary>
		/// MailRepeat icon
		/// </summary>
		public static FabricImages MailRepeat
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MailRepeat;
			}
		}
		/// <summary>
		/// MailSolid icon
		/// </summary>
		public static FabricImages MailSolid
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MailSolid;
			}
		}
		/// <summary>
		/// MiniLink icon
		/// </summary>
		public static FabricImages MiniLink
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MiniLink;
			}
		}
		/// <summary>
		/// More icon
		/// </summary>
		public static FabricImages More
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._More;
			}
		}
		/// <summary>
		/// MoreVertical icon
		/// </summary>
		public static FabricImages MoreVertical
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MoreVertical;
			}
		}
		/// <summary>
		/// MoveToFolder icon
		/// </summary>
		public static FabricImages MoveToFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._MoveToFolder;
			}
		}
		/// <summary>
		/// OneDriveAdd icon
		/// </summary>
		public static FabricImages OneDriveAdd
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._OneDriveAdd;
			}
		}
		/// <summary>
		/// OneDriveLogo icon
		/// </summary>
		public static FabricImages OneDriveLogo
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._OneDriveLogo;
			}
		}
		/// <summary>
		/// OpenFolderHorizontal icon
		/// </summary>
		public static FabricImages OpenFolderHorizontal
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._OpenFolderHorizontal;
			}
		}
		/// <summary>
		/// Org icon
		/// </summary>
		public static FabricImages Org
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Org;
			}
		}
		/// <summary>
		/// Page icon
		/// </summary>
		public static FabricImages Page
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Page;
			}
		}
		/// <summary>
		/// PageAdd icon
		/// </summary>
		public static FabricImages PageAdd
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._PageAdd;
			}
		}
		/// <summary>
		/// PageCheckedin icon
		/// </summary>
		public static FabricImages PageCheckedin
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._PageCheckedin;
			}
		}
		/// <summary>
		/// PageCheckedOut icon
		/// </summary>
		public static FabricImages PageCheckedOut
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._PageCheckedOut;
			}
		}
		/// <summary>
		/// PageEdit icon
		/// </summary>
		public static FabricImages PageEdit
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._PageEdit;
			}
		}
		/// <summary>
		/// People icon
		/// </summary>
		public static FabricImages People
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._People;
			}
		}
		/// <summary>
		/// Phone icon
		/// </summary>
		public static FabricImages Phone
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Phone;
			}
		}
		/// <summary>
		/// PostUpdate icon
		/// </summary>
		public static FabricImages PostUpdate
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._PostUpdate;
			}
		}
		/// <summary>
		/// PlayResume icon
		/// </summary>
		public static FabricImages PlayResume
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._PlayResume;
			}
		}
		/// <summary>
		/// ProfileSearch icon
		/// </summary>
		public static FabricImages ProfileSearch
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ProfileSearch;
			}
		}
		/// <summary>
		/// ProgressRingDots icon
		/// </summary>
		public static FabricImages ProgressRingDots
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ProgressRingDots;
			}
		}
		/// <summary>
		/// QueryList icon
		/// </summary>
		public static FabricImages QueryList
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._QueryList;
			}
		}
		/// <summary>
		/// RadioBtnOff icon
		/// </summary>
		public static FabricImages RadioBtnOff
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._RadioBtnOff;
			}
		}
		/// <summary>
		/// RadioBtnOn icon
		/// </summary>
		public static FabricImages RadioBtnOn
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._RadioBtnOn;
			}
		}
		/// <summary>
		/// RadioBullet icon
		/// </summary>
		public static FabricImages RadioBullet
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._RadioBullet;
			}
		}
		/// <summary>
		/// Ratings icon
		/// </summary>
		public static FabricImages Ratings
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Ratings;
			}
		}
		/// <summary>
		/// Recent icon
		/// </summary>
		public static FabricImages Recent
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Recent;
			}
		}
		/// <summary>
		/// RecentDocLibrary icon
		/// </summary>
		public static FabricImages RecentDocLibrary
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._RecentDocLibrary;
			}
		}
		/// <summary>
		/// RecentDocSet icon
		/// </summary>
		public static FabricImages RecentDocSet
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._RecentDocSet;
			}
		}
		/// <summary>
		/// RecentFolder icon
		/// </summary>
		public static FabricImages RecentFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._RecentFolder;
			}
		}
		/// <summary>
		/// Refresh icon
		/// </summary>
		public static FabricImages Refresh
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Refresh;
			}
		}
		/// <summary>
		/// Relationship icon
		/// </summary>
		public static FabricImages Relationship
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Relationship;
			}
		}
		/// <summary>
		/// Rename icon
		/// </summary>
		public static FabricImages Rename
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Rename;
			}
		}
		/// <summary>
		/// Save icon
		/// </summary>
		public static FabricImages Save
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Save;
			}
		}
		/// <summary>
		/// SaveAs icon
		/// </summary>
		public static FabricImages SaveAs
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SaveAs;
			}
		}
		/// <summary>
		/// Search icon
		/// </summary>
		public static FabricImages Search
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Search;
			}
		}
		/// <summary>
		/// SearchAndApps icon
		/// </summary>
		public static FabricImages SearchAndApps
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SearchAndApps;
			}
		}
		/// <summary>
		/// SearchLeft icon
		/// </summary>
		public static FabricImages SearchLeft
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SearchLeft;
			}
		}
		/// <summary>
		/// Settings icon
		/// </summary>
		public static FabricImages Settings
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Settings;
			}
		}
		/// <summary>
		/// Share icon
		/// </summary>
		public static FabricImages Share
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Share;
			}
		}
		/// <summary>
		/// SharePointLogo icon
		/// </summary>
		public static FabricImages SharePointLogo
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SharePointLogo;
			}
		}
		/// <summary>
		/// SharePointLogoFollowed icon
		/// </summary>
		public static FabricImages SharePointLogoFollowed
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SharePointLogoFollowed;
			}
		}
		/// <summary>
		/// SharePointLogoLink icon
		/// </summary>
		public static FabricImages SharePointLogoLink
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SharePointLogoLink;
			}
		}
		/// <summary>
		/// SharePointLogoLocal icon
		/// </summary>
		public static FabricImages SharePointLogoLocal
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SharePointLogoLocal;
			}
		}
		/// <summary>
		/// SingleColumnEdit icon
		/// </summary>
		public static FabricImages SingleColumnEdit
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SingleColumnEdit;
			}
		}
		/// <summary>
		/// SiteScan icon
		/// </summary>
		public static FabricImages SiteScan
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SiteScan;
			}
		}
		/// <summary>
		/// Sort icon
		/// </summary>
		public static FabricImages Sort
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Sort;
			}
		}
		/// <summary>
		/// StatusCircleErrorX icon
		/// </summary>
		public static FabricImages StatusCircleErrorX
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._StatusCircleErrorX;
			}
		}
		/// <summary>
		/// StockDown icon
		/// </summary>
		public static FabricImages StockDown
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._StockDown;
			}
		}
		/// <summary>
		/// Streaming icon
		/// </summary>
		public static FabricImages Streaming
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Streaming;
			}
		}
		/// <summary>
		/// SyncFolder icon
		/// </summary>
		public static FabricImages SyncFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SyncFolder;
			}
		}
		/// <summary>
		/// SyncToPC icon
		/// </summary>
		public static FabricImages SyncToPC
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._SyncToPC;
			}
		}
		/// <summary>
		/// Tag icon
		/// </summary>
		public static FabricImages Tag
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Tag;
			}
		}
		/// <summary>
		/// TagSolid icon
		/// </summary>
		public static FabricImages TagSolid
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TagSolid;
			}
		}
		/// <summary>
		/// TaskGroup icon
		/// </summary>
		public static FabricImages TaskGroup
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TaskGroup;
			}
		}
		/// <summary>
		/// TaskSolid icon
		/// </summary>
		public static FabricImages TaskSolid
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TaskSolid;
			}
		}
		/// <summary>
		/// TeamChannel icon
		/// </summary>
		public static FabricImages TeamChannel
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamChannel;
			}
		}
		/// <summary>
		/// TeamPrivateChannel icon
		/// </summary>
		public static FabricImages TeamPrivateChannel
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamPrivateChannel;
			}
		}
		/// <summary>
		/// TeamSharedChannel icon
		/// </summary>
		public static FabricImages TeamSharedChannel
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamSharedChannel;
			}
		}
		/// <summary>
		/// TeamsLogo icon
		/// </summary>
		public static FabricImages TeamsLogo
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamsLogo;
			}
		}
		/// <summary>
		/// TeamsLogo16 icon
		/// </summary>
		public static FabricImages TeamsLogo16
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamsLogo16;
			}
		}
		/// <summary>
		/// TeamsLogoInverse icon
		/// </summary>
		public static FabricImages TeamsLogoInverse
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamsLogoInverse;
			}
		}
		/// <summary>
		/// TeamsWhite icon
		/// </summary>
		public static FabricImages TeamsWhite
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TeamsWhite;
			}
		}
		/// <summary>
		/// TestSuite icon
		/// </summary>
		public static FabricImages TestSuite
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TestSuite;
			}
		}
		/// <summary>
		/// TextDocument icon
		/// </summary>
		public static FabricImages TextDocument
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TextDocument;
			}
		}
		/// <summary>
		/// TextDocumentShared icon
		/// </summary>
		public static FabricImages TextDocumentShared
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TextDocumentShared;
			}
		}
		/// <summary>
		/// TopTopics icon
		/// </summary>
		public static FabricImages TopTopics
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._TopTopics;
			}
		}
		/// <summary>
		/// UnsyncFolder icon
		/// </summary>
		public static FabricImages UnsyncFolder
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._UnsyncFolder;
			}
		}
		/// <summary>
		/// Up icon
		/// </summary>
		public static FabricImages Up
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Up;
			}
		}
		/// <summary>
		/// Upload icon
		/// </summary>
		public static FabricImages Upload
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Upload;
			}
		}
		/// <summary>
		/// UserFollowed icon
		/// </summary>
		public static FabricImages UserFollowed
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._UserFollowed;
			}
		}
		/// <summary>
		/// Video icon
		/// </summary>
		public static FabricImages Video
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Video;
			}
		}
		/// <summary>
		/// ViewDashboard icon
		/// </summary>
		public static FabricImages ViewDashboard
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._ViewDashboard;
			}
		}
		/// <summary>
		/// WaffleOffice365 icon
		/// </summary>
		public static FabricImages WaffleOffice365
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._WaffleOffice365;
			}
		}
		/// <summary>
		/// Warning icon
		/// </summary>
		public static FabricImages Warning
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._Warning;
			}
		}
		/// <summary>
		/// WebPublish icon
		/// </summary>
		public static FabricImages WebPublish
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._WebPublish;
			}
		}
		/// <summary>
		/// YammerLogo icon
		/// </summary>
		public static FabricImages YammerLogo
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return FabricImages._YammerLogo;
			}
		}
		/// <summary>
		/// arrow icon
		/// </summary>
		public static FabricImages arrow
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// The name is lower case, so string lookups through valueFrom, valueOf or the
				// static getImage must pass "arrow" exactly. "Arrow" finds nothing, and valueFrom
				// then returns null.
				return FabricImages._arrow;
			}
		}
		/// <summary>
		/// searchWhite icon
		/// </summary>
		public static FabricImages searchWhite
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Lower-case first letter as well: "searchWhite" is the only spelling that
				// valueFrom accepts. It uses the Internal loader, while Search uses Icon.
				return FabricImages._searchWhite;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private)]
		private const string Mirrored = "Mirrored";
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		private static java.util.logging.Logger Log;
		private FabricImages.FabricImageType _type;
		private int _size;
		/// <summary>
		/// Initialize all fabric images.
		/// </summary>
		public static void initialize()
		{
			// EnumSet.allOf collects every constant the enum class reports. Calling getImage() on
			// each one asks its loader for the enabled ImgType.General image at the constant's
			// default size, so every default image is requested once up front. The returned images
			// are discarded here. An exception thrown while loading one constant ends the loop,
			// and the remaining constants are not requested.
			java.util.Iterator iterator = java.util.EnumSet.allOf(ikvm.@internal.ClassLiteral<FabricImages>.Value).iterator();

			while (iterator.hasNext())
			{
				((FabricImages)iterator.next()).getImage();
			}
		}


		/// <summary>
		/// Returns a key that holds this constant and the given size. Nothing is loaded when the
		/// key is made. Each getter on the key later calls back into this constant's getImage,
		/// getDescriptor or disabled variants, passing the stored size.
		/// </summary>
		public ImageKey fromSize(int size)
		{
			// The constant is passed twice to the key's constructor, as owner and as image. The
			// key's getters go through its image field.
			FabricImages fabricImages = this;
			// The key keeps the requested size, and zero or below still falls back to 16 when the
			// key is used. Sized keys always use ImgType.General, so a menu or toolbar variant at a
			// custom size cannot be reached through this key.
			return new FabricImages.SizedImageKey(this, fabricImages, size);
		}

		/// <summary>
		/// Example: forMenu(true) gives a MenuImageKey whose getImage() becomes getImage(-1,
		/// ImgType.CtxMenu). That resolves to size 16 with the enabled flag true.
		/// </summary>
		public ImageKey forMenu(bool isCtxMenu)
		{
			// With false the constant itself is returned, so the image comes out as ImgType.General
			// and not ImgType.CtxMenu.
			return isCtxMenu ? this.forMenu() : this;
		}

		/// <summary>
		/// Each call builds a new MenuImageKey. Keys are not cached, so two calls return two
		/// distinct objects that resolve to the same images. Code that compares keys by reference
		/// will treat them as different.
		/// </summary>
		public ImageKey forMenu()
		{
			FabricImages fabricImages = this;
			return new FabricImages.MenuImageKey(this, fabricImages);
		}

		/// <summary>
		/// Same pattern as forMenu(): a new key on each call, with ImgType.ToolBar in every getter
		/// of the returned key and the constant's default size.
		/// </summary>
		public ImageKey forToolbar()
		{
			FabricImages fabricImages = this;
			return new FabricImages.ToolbarImageKey(this, fabricImages);
		}

		/// <summary>
		/// Returns a recolored copy of the constant's default image, fetched through ImgCache under
		/// a string key built from the constant name and the color. The ColoredImageProvider handed
		/// to ImgCache builds the colored image from getImage(), so the source is always the
		/// enabled ImgType.General image at the default size. This method offers no way to choose a
		/// size or an ImgType.
		/// </summary>
		public org.eclipse.swt.graphics.Image toColor(Color color)
		{
			// base.toString() is java.lang.Enum's toString, which gives the constant name. The
			// color is added through its own string form, so two Color objects with equal string
			// forms map to the same key. Example: for Add, the key starts with --type--Add--color-
			// and continues with the color text.
			string imageKey = JTextUtil.format("--type--{0}--color-{1}--", new object[]
			{
				base.toString(),
				color
			});
			// ImgType.General and the enabled value true match the type and flag that the
			// provider's getImage() call uses, so the key's type agrees with the image it holds.
			return ImgCache.getInstance().getImage(imageKey, 1.0, false, ImgType.General, true, new FabricImages.ColoredImageProvider(this, color));
		}

		/// <summary>
		/// Default chain: -1 here, then ImgType.General, then enabled true. Each step adds one
		/// argument until the four-argument overload is reached.
		/// </summary>
		public Image getImage()
		{
			return this.getImage(-1);
		}

		public Image getImage(int initialSize)
		{
			return this.getImage(initialSize, ImgType.General);
		}

		public Image getImage(int initialSize, ImgType type)
		{
			return this.getImage(initialSize, type, true);
		}

		/// <summary>
		/// Every instance getImage and getDisabledImage overload ends here. The loader receives the
		/// constant name, not the ordinal, and any size of zero or below is replaced with _size.
		/// Example: getImage(24) asks for 24, while getImage(0) and getImage(-1) both ask for 16.
		/// The ImgType and the enabled flag pass through unchanged.
		/// </summary>
		public Image getImage(int initialSize, ImgType type, bool isEnabled)
		{
			return this._type.getImage(base.toString(), (initialSize > 0) ? initialSize : this._size, type, isEnabled);
		}

		/// <summary>
		/// Lets a caller choose the ImgType while keeping the default size. MenuImageKey and
		/// ToolbarImageKey use this overload.
		/// </summary>
		public Image getImage(ImgType type)
		{
			return this.getImage(-1, type);
		}

		/// <summary>
		/// Shared by the public string lookups. The name must match a constant exactly, case
		/// included, because valueFrom relies on Enum.valueOf. For an unknown or null name,
		/// valueFrom logs a SEVERE message and returns null, and this method then returns null
		/// without calling any loader.
		/// </summary>
		private static Image getImage(string imageKey, int initialSize, ImgType type, bool isEnabled)
		{
			FabricImages fabricImages = FabricImages.valueFrom(imageKey);
			return (fabricImages == null) ? null : fabricImages.getImage(initialSize, type, isEnabled);
		}

		/// <summary>
		/// Example: getImage("Folder") finds the Filetype constant and asks for its enabled General
		/// image at 16. getImage("folder") finds no constant, logs the failure and returns null.
		/// </summary>
		public static Image getImage(string imageKey)
		{
			return FabricImages.getImage(imageKey, -1, ImgType.General, true);
		}

		/// <summary>
		/// The disabled overloads mirror getImage but end with isEnabled false. The loader receives
		/// that flag and decides how a disabled image differs from an enabled one.
		/// </summary>
		public Image getDisabledImage()
		{
			return this.getDisabledImage(-1);
		}

		/// <summary>
		/// Disabled image at a chosen size with ImgType.General. A size of zero or below still
		/// falls back to the default of 16.
		/// </summary>
		public Image getDisabledImage(int initialSize)
		{
			return this.getDisabledImage(initialSize, ImgType.General);
		}

		/// <summary>
		/// Both the instance and the static disabled paths reach getImage(int, ImgType, bool) with
		/// false, so the size fallback works the same way as for enabled images.
		/// </summary>
		public Image getDisabledImage(int initialSize, ImgType type)
		{
			return this.getImage(initialSize, type, false);
		}

		/// <summary>
		/// Same as getImage(string) but with isEnabled false. A name that is not a constant gives
		/// null after the SEVERE log entry from valueFrom.
		/// </summary>
		public static Image getDisabledImage(string imageKey)
		{
			return FabricImages.getImage(imageKey, -1, ImgType.General, false);
		}

		/// <summary>
		/// Descriptor chain: -1, then ImgType.General, then enabled true. It ends in the private
		/// three-argument overload, which applies the same size fallback as getImage.
		/// </summary>
		public ImageDescriptor getDescriptor()
		{
			return this.getDescriptor(-1);
		}

		public ImageDescriptor getDescriptor(int initialSize)
		{
			return this.getDescriptor(initialSize, ImgType.General);
		}

		/// <summary>
		/// Lets a caller pick the ImgType while keeping the default size. MenuImageKey and
		/// ToolbarImageKey call this overload.
		/// </summary>
		public ImageDescriptor getDescriptor(ImgType type)
		{
			return this.getDescriptor(-1, type);
		}

		/// <summary>
		/// Fixes the enabled flag to true. The disabled counterpart is getDisabledDescriptor(int,
		/// ImgType), which passes false to the same private method.
		/// </summary>
		public ImageDescriptor getDescriptor(int initialSize, ImgType type)
		{
			return this.getDescriptor(initialSize, type, true);
		}

		/// <summary>
		/// The loader's getDescriptor fetches a fresh image through the same loader and wraps it. A
		/// null image therefore gives a null descriptor and not an exception.
		/// </summary>
		private ImageDescriptor getDescriptor(int initialSize, ImgType type, bool isEnabled)
		{
			// Same size rule as getImage: zero or below becomes the constant's default of 16.
			// Example: getDescriptor(32, ImgType.CtxMenu, true) asks for 32, and getDescriptor(-1,
			// ImgType.CtxMenu, true) asks for 16.
			return this._type.getDescriptor(base.toString(), (initialSize > 0) ? initialSize : this._size, type, isEnabled);
		}

		/// <summary>
		/// String form of getDescriptor(). It returns null when the name is not a constant, after
		/// valueFrom has logged the failure.
		/// </summary>
		public static ImageDescriptor getDescriptor(string imageKey)
		{
			return FabricImages.getDescriptor(imageKey, ImgType.General);
		}

		/// <summary>
		/// Keeps the default size and the enabled flag but lets the caller pick the ImgType. The -1
		/// size resolves to the constant's default of 16.
		/// </summary>
		public static ImageDescriptor getDescriptor(string imageKey, ImgType type)
		{
			return FabricImages.getDescriptor(imageKey, -1, type, true);
		}

		/// <summary>
		/// Same lookup as the static getImage helper. valueFrom decides, and a null result
		/// short-circuits to a null descriptor without calling any loader.
		/// </summary>
		private static ImageDescriptor getDescriptor(string imageKey, int initialSize, ImgType type, bool isEnabled)
		{
			FabricImages fabricImages = FabricImages.valueFrom(imageKey);
			return (fabricImages == null) ? null : fabricImages.getDescriptor(initialSize, type, isEnabled);
		}

		public ImageDescriptor getDisabledDescriptor()
		{
			// Chain: getDisabledDescriptor(ImgType.General), then getDisabledDescriptor(-1,
			// Normal), then getDescriptor(-1, Normal, false). So the default size applies.
			return this.getDisabledDescriptor(ImgType.General);
		}

		/// <summary>
		/// Disabled descriptor at a chosen size with ImgType.General. Sizes of zero or below fall
		/// back to 16.
		/// </summary>
		public ImageDescriptor getDisabledDescriptor(int initialSize)
		{
			return this.getDisabledDescriptor(initialSize, ImgType.General);
		}

		/// <summary>
		/// Goes straight to the private static helper with -1, ImgType.General and false, without
		/// passing through the instance overloads.
		/// </summary>
		public static ImageDescriptor getDisabledDescriptor(string imageKey)
		{
			return FabricImages.getDescriptor(imageKey, -1, ImgType.General, false);
		}

		/// <summary>
		/// Keeps the default size and takes the caller's ImgType. This is the overload the chain
		/// from getDisabledDescriptor() passes through.
		/// </summary>
		public ImageDescriptor getDisabledDescriptor(ImgType type)
		{
			return this.getDisabledDescriptor(-1, type);
		}

		/// <summary>
		/// Every instance disabled-descriptor path ends here and reaches getDescriptor(int,
		/// ImgType, bool) with false.
		/// </summary>
		public ImageDescriptor getDisabledDescriptor(int initialSize, ImgType type)
		{
			return this.getDescriptor(initialSize, type, false);
		}

		/// <summary>
		/// Lenient name lookup. Unlike valueOf, it catches any exception from Enum.valueOf, which
		/// throws both for an unknown name and for null, logs it at SEVERE together with the name,
		/// and returns null. Callers must check the result for null, and a failed lookup leaves a
		/// SEVERE entry in the log each time it happens.
		/// </summary>
		public static FabricImages valueFrom(string name)
		{
			try
			{
				// Enum.valueOf compares the argument with each constant's name exactly, so case
				// and spelling must match, for example "searchWhite" and not "SearchWhite".
				return (FabricImages)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FabricImages>.Value, name);
			}
			catch (global::System.Exception e)
			{
				// Log is assigned at the end of the static constructor. Since C# finishes that
				// constructor before outside code can call this method, Log is set by the time
				// this line runs.
				FabricImages.Log.log(java.util.logging.Level.SEVERE, JTextUtil.format("FabricImages.valueFrom failed. Image key: {0}", new object[]
				{
					name
				}), e);
				return null;
			}
		}

		/// <summary>
		/// Plain constants: the Icon loader and, through the chained constructors, the default size
		/// of 16. Most constants in the static constructor use this form.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private) ]
		private FabricImages(string name, int ordinal) : this(name, ordinal, FabricImages.FabricImageType.Icon)
		{
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private) ]
		private FabricImages(string name, int ordinal, int size) : this(name, ordinal, FabricImages.FabricImageType.Icon, size)
		{
		}

		/// <summary>
		/// Sets the loader and supplies 16 as the default size. The static constructor uses this
		/// form for the Internal and Filetype constants.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private)]
		private FabricImages(string name, int ordinal, FabricImages.FabricImageType t) : this(name, ordinal, t, 16)
		{
		}

		/// <summary>
		/// The name and ordinal go to java.lang.Enum. _type picks which ImgCache method serves this
		/// constant, and _size is the size used whenever a caller passes zero or less.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private)]
		private FabricImages(string name, int ordinal, FabricImages.FabricImageType t, int sz) : base(name, ordinal)
		{
			this._type = t;
			this._size = sz;
		}

		private FabricImages.FabricImageType getType()
		{
			return this._type;
		}

		private int getSize()
		{
			return this._size;
		}

		/// <summary>
		/// Builds every constant in ordinal order, then the values array, then the logger. The
		/// order matters: allValues reads the properties, so each field must be assigned before the
		/// array is built. EnumSet, used by initialize, indexes constants by ordinal, so each
		/// ordinal passed here has to match the constant's place in allValues.
		/// </summary>
		static FabricImages()
		{
			// Two-argument form: Icon loader, size 16. The image comes from ImgCache.getIconImage
			// under the name Add.
			_Add = new FabricImages("Add", 0);
			_AddFavorite = new FabricImages("AddFavorite", 1);
			_AddFriend = new FabricImages("AddFriend", 2);
			_ArrowDownRight8 = new FabricImages("ArrowDownRight8", 3);
			_ArrowTallDownRight = new FabricImages("ArrowTallDownRight", 4);
			_Ascending = new FabricImages("Ascending", 5);
			_Attach = new FabricImages("Attach", 6);
			_AllApps = new FabricImages("AllApps", 7);
			_Unfavorite = new FabricImages("Unfavorite", 8);
			_Back = new FabricImages("Back", 9);
			_Boards = new FabricImages("Boards", 10);
			_BlockContact = new FabricImages("BlockContact", 11);
			_Blocked = new FabricImages("Blocked", 12);
			_Calendar = new FabricImages("Calendar", 13);
			_Cancel = new FabricImages("Cancel", 14);
			_CaretBottomRightSolid8 = new FabricImages("CaretBottomRightSolid8", 15);
			_CaretDown8 = new FabricImages("CaretDown8", 16);
			_CaretDownSolid8 = new FabricImages("CaretDownSolid8", 17);
			_CaretLeft8 = new FabricImages("CaretLeft8", 18);
			_CaretRight8 = new FabricImages("CaretRight8", 19);
			_CaretSolidDown = new FabricImages("CaretSolidDown", 20);
			_CaretSolidLeft = new FabricImages("CaretSolidLeft", 21);
			_CaretSolidRight = new FabricImages("CaretSolidRight", 22);
			_CaretSolidUp = new FabricImages("CaretSolidUp", 23);
			_CaretUp8 = new FabricImages("CaretUp8", 24);
			_Chat = new FabricImages("Chat", 25);
			_ChatInviteFriend = new FabricImages("ChatInviteFriend", 26);
			_CheckboxComposite = new FabricImages("CheckboxComposite", 27);
			_CheckedOutByOther12 = new FabricImages("CheckedOutByOther12", 28);
			_CheckedOutByYou12 = new FabricImages("CheckedOutByYou12", 29);
			_CheckMark = new FabricImages("CheckMark", 30);
			_BrowserTab = new FabricImages("BrowserTab", 31);
			_ChevronDownMed = new FabricImages("ChevronDownMed", 32);
			_ChevronDownSmall = new FabricImages("ChevronDownSmall", 33);
			_ChevronRightMed = new FabricImages("ChevronRightMed", 34);
			_ChevronUpMed = new FabricImages("ChevronUpMed", 35);
			_ChevronUpSmall = new FabricImages("ChevronUpSmall", 36);
			_ChromeClose = new FabricImages("ChromeClose", 37);
			_CircleAddition = new FabricImages("CircleAddition", 38);
			_CircleMultiply = new FabricImages("CircleMultiply", 39);
			_Clear = new FabricImages("Clear", 40);
			_ClearFilter = new FabricImages("ClearFilter", 41);
			_CloudAdd = new FabricImages("CloudAdd", 42);
			_CollapseContent = new FabricImages("CollapseContent", 43);
			_CollapseContentSingle = new FabricImages("CollapseContentSingle", 44);
			_Comment = new FabricImages("Comment", 45);
			_CommentAdd = new FabricImages("CommentAdd", 46);
			_CommentUrgent = new FabricImages("CommentUrgent", 47);
			_Communications = new FabricImages("Communications", 48);
			_Contact = new FabricImages("Contact", 49);
			_ContactCard = new FabricImages("ContactCard", 50);
			_ContactInfo = new FabricImages("ContactInfo", 51);
			_Copy = new FabricImages("Copy", 52);
			_CRMReport = new FabricImages("CRMReport", 53);
			_CustomList = new FabricImages("CustomList", 54);
			_Cut = new FabricImages("Cut", 55);
			_DateTime = new FabricImages("DateTime", 56);
			_Delete = new FabricImages("Delete", 57);
			_Descending = new FabricImages("Descending", 58);
			// Internal loader: images come from ImgCache.getInternalIconImage, still at the
			// default size of 16.
			_DocLibraryLink = new FabricImages("DocLibraryLink", 59, FabricImages.FabricImageType.Internal);
			_Document = new FabricImages("Document", 60);
			_DocumentApproval = new FabricImages("DocumentApproval", 61);
			_Documentation = new FabricImages("Documentation", 62);
			_DocumentManagement = new FabricImages("DocumentManagement", 63);
			_DocumentReply = new FabricImages("DocumentReply", 64);
			_DocumentSearch = new FabricImages("DocumentSearch", 65);
			// Filetype loader: the name DocSet is passed to ImgCache.getFileTypeImage as its
			// file-type argument.
			_DocSet = new FabricImages("DocSet", 66, FabricImages.FabricImageType.Filetype);
			_DoubleChevronLeft8 = new FabricImages("DoubleChevronLeft8", 67);
			_DoubleChevronRight8 = new FabricImages("DoubleChevronRight8", 68);
			_Down = new FabricImages("Down", 69);
			// DownArrowCircled also uses the Internal loader, while Down on the line above uses
			// Icon.
			_DownArrowCircled = new FabricImages("DownArrowCircled", 70, FabricImages.FabricImageType.Internal);
			_Edit = new FabricImages("Edit", 71);
			_EMI = new FabricImages("EMI", 72);
			_EngineeringGroup = new FabricImages("EngineeringGroup", 73);
			_EntryView = new FabricImages("EntryView", 74);
			_Error = new FabricImages("Error", 75);
			_ExploreContentSingle = new FabricImages("ExploreContentSingle", 76);
			_ExploreContent = new FabricImages("ExploreContent", 77);
			_FabricFolderSearch = new FabricImages("FabricFolderSearch", 78);
			_FabricMovetoFolder = new FabricImages("FabricMovetoFolder", 79);
			_FabricNewFolder = new FabricImages("FabricNewFolder", 80);
			_FabricSyncFolder = new FabricImages("FabricSyncFolder", 81);
			_Favicon = new FabricImages("Favicon", 82);
			_FavoriteStar = new FabricImages("FavoriteStar", 83);
			_FavoriteList = new FabricImages("FavoriteList", 84);
			_FavoriteStarFill = new FabricImages("FavoriteStarFill", 85);
			// FavoriteTeam and FavoriteTeamChannel use the Internal loader, while the favorite
			// constants just above use Icon.
			_FavoriteTeam = new FabricImages("FavoriteTeam", 86, FabricImages.FabricImageType.Internal);
			_FavoriteTeamChannel = new FabricImages("FavoriteTeamChannel", 87, FabricImages.FabricImageType.Internal);
			_FileComment = new FabricImages("FileComment", 88);
			_Filter = new FabricImages("Filter", 89);
			_FilterSolid = new FabricImages("FilterSolid", 90);
			// Folder is the second Filetype constant. FolderHorizontal on the next line is an Icon
			// constant, so the two names reach different ImgCache methods.
			_Folder = new FabricImages("Folder", 91, FabricImages.FabricImageType.Filetype);
			_FolderHorizontal = new FabricImages("FolderHorizontal", 92);
			_Forward = new FabricImages("Forward", 93);
			_FullHistory = new FabricImages("FullHistory", 94);
			_Globe = new FabricImages("Globe", 95);
			_Group = new FabricImages("Group", 96);
			_GroupedAscending = new FabricImages("GroupedAscending", 97);
			_History = new FabricImages("History", 98);
			_Home = new FabricImages("Home", 99);
			// Internal loader for InfoSolidBlue. Link, the next constant, goes back to Icon.
			_InfoSolidBlue = new FabricImages("InfoSolidBlue", 100, FabricImages.FabricImageType.Internal);
			_Link = new FabricImages("Link", 101);
			// Ordinals 102 through 115 are the ListIcon and ListItemIcon constants, each built
			// with the Internal loader and the default size of 16.
			_ListIcon100 = new FabricImages("ListIcon100", 102, FabricImages.FabricImageType.Internal);
			_ListIcon103 = new FabricImages("ListIcon103", 103, FabricImages.FabricImageType.Internal);
			_ListIcon104 = new FabricImages("ListIcon104", 104, FabricImages.FabricImageType.Internal);
			_ListIcon105 = new FabricImages("ListIcon105", 105, FabricImages.FabricImageType.Internal);
			_ListIcon107 = new FabricImages("ListIcon107", 106, FabricImages.FabricImageType.Internal);
			_ListIcon171 = new FabricImages("ListIcon171", 107, FabricImages.FabricImageType.Internal);
			_ListIcon1100 = new FabricImages("ListIcon1100", 108, FabricImages.FabricImageType.Internal);
			_ListItemIcon100 = new FabricImages("ListItemIcon100", 109, FabricImages.FabricImageType.Internal);
			_ListItemIcon103 = new FabricImages("ListItemIcon103", 110, FabricImages.FabricImageType.Internal);
			_ListItemIcon104 = new FabricImages("ListItemIcon104", 111, FabricImages.FabricImageType.Internal);
			_ListItemIcon105 = new FabricImages("ListItemIcon105", 112, FabricImages.FabricImageType.Internal);
			_ListItemIcon107 = new FabricImages("ListItemIcon107", 113, FabricImages.FabricImageType.Internal);
			_ListItemIcon171 = new FabricImages("ListItemIcon171", 114, FabricImages.FabricImageType.Internal);
			_ListItemIcon1100 = new FabricImages("ListItemIcon1100", 115, FabricImages.FabricImageType.Internal);
			_LocationDot = new FabricImages("LocationDot", 116);
			_LockSolid = new FabricImages("LockSolid", 117);
			_Mail = new FabricImages("Mail", 118);
			_MailCheck = new FabricImages("MailCheck", 119);
			_MailForward = new FabricImages("MailForward", 120);
			_MailForwardMirrored = new FabricImages("MailForwardMirrored", 121);
			_MailRepeat = new FabricImages("MailRepeat", 122);
			_MailSolid = new FabricImages("MailSolid", 123);
			_MiniLink = new FabricImages("MiniLink", 124);
			_More = new FabricImages("More", 125);
			_MoreVertical = new FabricImages("MoreVertical", 126);
			_MoveToFolder = new FabricImages("MoveToFolder", 127);
			_OneDriveAdd = new FabricImages("OneDriveAdd", 128);
			// OneDriveLogo uses the Internal loader, while OneDriveAdd on the line above uses
			// Icon.
			_OneDriveLogo = new FabricImages("OneDriveLogo", 129, FabricImages.FabricImageType.Internal);
			_OpenFolderHorizontal = new FabricImages("OpenFolderHorizontal", 130);
			_Org = new FabricImages("Org", 131);
			_Page = new FabricImages("Page", 132);
			_PageAdd = new FabricImages("PageAdd", 133);
			_PageCheckedin = new FabricImages("PageCheckedin", 134);
			_PageCheckedOut = new FabricImages("PageCheckedOut", 135);
			_PageEdit = new FabricImages("PageEdit", 136);
			_People = new FabricImages("People", 137);
			_Phone = new FabricImages("Phone", 138);
			_PostUpdate = new FabricImages("PostUpdate", 139);
			_PlayResume = new FabricImages("PlayResume", 140);
			_ProfileSearch = new FabricImages("ProfileSearch", 141);
			_ProgressRingDots = new FabricImages("ProgressRingDots", 142);
			_QueryList = new FabricImages("QueryList", 143);
			_RadioBtnOff = new FabricImages("RadioBtnOff", 144);
			_RadioBtnOn = new FabricImages("RadioBtnOn", 145);
			_RadioBullet = new FabricImages("RadioBullet", 146);
			// Ratings uses the Internal loader, between Icon constants on either side.
			_Ratings = new FabricImages("Ratings", 147, FabricImages.FabricImageType.Internal);
			_Recent = new FabricImages("Recent", 148);
			// The three Recent variants use the Internal loader, while plain Recent above uses
			// Icon.
			_RecentDocLibrary = new FabricImages("RecentDocLibrary", 149, FabricImages.FabricImageType.Internal);
			_RecentDocSet = new FabricImages("RecentDocSet", 150, FabricImages.FabricImageType.Internal);
			_RecentFolder = new FabricImages("RecentFolder", 151, FabricImages.FabricImageType.Internal);
			_Refresh = new FabricImages("Refresh", 152);
			_Relationship = new FabricImages("Relationship", 153);
			_Rename = new FabricImages("Rename", 154);
			_Save = new FabricImages("Save", 155);
			_SaveAs = new FabricImages("SaveAs", 156);
			_Search = new FabricImages("Search", 157);
			_SearchAndApps = new FabricImages("SearchAndApps", 158);
			// SearchLeft uses the Internal loader, while Search and SearchAndApps use Icon.
			_SearchLeft = new FabricImages("SearchLeft", 159, FabricImages.FabricImageType.Internal);
			_Settings = new FabricImages("Settings", 160);
			_Share = new FabricImages("Share", 161);
			// All four SharePointLogo variants use the Internal loader.
			_SharePointLogo = new FabricImages("SharePointLogo", 162, FabricImages.FabricImageType.Internal);
			_SharePointLogoFollowed = new FabricImages("SharePointLogoFollowed", 163, FabricImages.FabricImageType.Internal);
			_SharePointLogoLink = new FabricImages("SharePointLogoLink", 164, FabricImages.FabricImageType.Internal);
			_SharePointLogoLocal = new FabricImages("SharePointLogoLocal", 165, FabricImages.FabricImageType.Internal);
			_SingleColumnEdit = new FabricImages("SingleColumnEdit", 166);
			_SiteScan = new FabricImages("SiteScan", 167);
			_Sort = new FabricImages("Sort", 168);
			_StatusCircleErrorX = new FabricImages("StatusCircleErrorX", 169);
			_StockDown = new FabricImages("StockDown", 170);
			_Streaming = new FabricImages("Streaming", 171);
			_SyncFolder = new FabricImages("SyncFolder", 172);
			_SyncToPC = new FabricImages("SyncToPC", 173);
			_Tag = new FabricImages("Tag", 174);
			_TagSolid = new FabricImages("TagSolid", 175);
			_TaskGroup = new FabricImages("TaskGroup", 176);
			_TaskSolid = new FabricImages("TaskSolid", 177);
			_TeamChannel = new FabricImages("TeamChannel", 178);
			_TeamPrivateChannel = new FabricImages("TeamPrivateChannel", 179);
			_TeamSharedChannel = new FabricImages("TeamSharedChannel", 180);
			// TeamsLogo and TeamsWhite use the Internal loader, while TeamsLogo16 and
			// TeamsLogoInverse use Icon.
			_TeamsLogo = new FabricImages("TeamsLogo", 181, FabricImages.FabricImageType.Internal);
			_TeamsLogo16 = new FabricImages("TeamsLogo16", 182);
			_TeamsLogoInverse = new FabricImages("TeamsLogoInverse", 183);
			_TeamsWhite = new FabricImages("TeamsWhite", 184, FabricImages.FabricImageType.Internal);
			_TestSuite = new FabricImages("TestSuite", 185);
			_TextDocument = new FabricImages("TextDocument", 186);
			_TextDocumentShared = new FabricImages("TextDocumentShared", 187);
			// TopTopics uses the Internal loader. The remaining constants down to YammerLogo use
			// Icon.
			_TopTopics = new FabricImages("TopTopics", 188, FabricImages.FabricImageType.Internal);
			_UnsyncFolder = new FabricImages("UnsyncFolder", 189);
			_Up = new FabricImages("Up", 190);
			_Upload = new FabricImages("Upload", 191);
			_UserFollowed = new FabricImages("UserFollowed", 192);
			_Video = new FabricImages("Video", 193);
			_ViewDashboard = new FabricImages("ViewDashboard", 194);
			_WaffleOffice365 = new FabricImages("WaffleOffice365", 195);
			_Warning = new FabricImages("Warning", 196);
			_WebPublish = new FabricImages("WebPublish", 197);
			_YammerLogo = new FabricImages("YammerLogo", 198);
			// The last two constants, with lower-case names, use the Internal loader. Their
			// ordinals, 199 and 200, close the range begun at 0.
			_arrow = new FabricImages("arrow", 199, FabricImages.FabricImageType.Internal);
			_searchWhite = new FabricImages("searchWhite", 200, FabricImages.FabricImageType.Internal);
			// allValues holds the constants in ordinal order and is what values() copies. It is
			// filled through the properties, which return the fields assigned above, so every
			// entry is non-null.
			FabricImages.allValues = new FabricImages[]
			{
				FabricImages.Add,
				FabricImages.AddFavorite,
				FabricImages.AddFriend,
				FabricImages.ArrowDownRight8,
				FabricImages.ArrowTallDownRight,
				FabricImages.Ascending,
				FabricImages.Attach,
				FabricImages.AllApps,
				FabricImages.Unfavorite,
				FabricImages.Back,
				FabricImages.Boards,
				FabricImages.BlockContact,
				FabricImages.Blocked,
				FabricImages.Calendar,
				FabricImages.Cancel,
				FabricImages.CaretBottomRightSolid8,
				FabricImages.CaretDown8,
				FabricImages.CaretDownSolid8,
				FabricImages.CaretLeft8,
				FabricImages.CaretRight8,
				FabricImages.CaretSolidDown,
				FabricImages.CaretSolidLeft,
				FabricImages.CaretSolidRight,
				FabricImages.CaretSolidUp,
				FabricImages.CaretUp8,
				FabricImages.Chat,
				FabricImages.ChatInviteFriend,
				FabricImages.CheckboxComposite,
				FabricImages.CheckedOutByOther12,
				FabricImages.CheckedOutByYou12,
				FabricImages.CheckMark,
				FabricImages.BrowserTab,
				FabricImages.ChevronDownMed,
				FabricImages.ChevronDownSmall,
				FabricImages.ChevronRightMed,
				FabricImages.ChevronUpMed,
				FabricImages.ChevronUpSmall,
				FabricImages.ChromeClose,
				FabricImages.CircleAddition,
				FabricImages.CircleMultiply,
				FabricImages.Clear,
				FabricImages.ClearFilter,
				FabricImages.CloudAdd,
				FabricImages.CollapseContent,
				FabricImages.CollapseContentSingle,
				FabricImages.Comment,
				FabricImages.CommentAdd,
				FabricImages.CommentUrgent,
				FabricImages.Communications,
				FabricImages.Contact,
				FabricImages.ContactCard,
				FabricImages.ContactInfo,
				FabricImages.Copy,
				FabricImages.CRMReport,
				FabricImages.CustomList,
				FabricImages.Cut,
				FabricImages.DateTime,
				FabricImages.Delete,
				FabricImages.Descending,
				FabricImages.DocLibraryLink,
				FabricImages.Document,
				FabricImages.DocumentApproval,
				FabricImages.Documentation,
				FabricImages.DocumentManagement,
				FabricImages.DocumentReply,
				FabricImages.DocumentSearch,
				FabricImages.DocSet,
				FabricImages.DoubleChevronLeft8,
				FabricImages.DoubleChevronRight8,
				FabricImages.Down,
				FabricImages.DownArrowCircled,
				FabricImages.Edit,
				FabricImages.EMI,
				FabricImages.EngineeringGroup,
				FabricImages.EntryView,
				FabricImages.Error,
				FabricImages.ExploreContentSingle,
				FabricImages.ExploreContent,
				FabricImages.FabricFolderSearch,
				FabricImages.FabricMovetoFolder,
				FabricImages.FabricNewFolder,
				FabricImages.FabricSyncFolder,
				FabricImages.Favicon,
				FabricImages.FavoriteStar,
				FabricImages.FavoriteList,
				FabricImages.FavoriteStarFill,
				FabricImages.FavoriteTeam,
				FabricImages.FavoriteTeamChannel,
				FabricImages.FileComment,
				FabricImages.Filter,
				FabricImages.FilterSolid,
				FabricImages.Folder,
				FabricImages.FolderHorizontal,
				FabricImages.Forward,
				FabricImages.FullHistory,
				FabricImages.Globe,
				FabricImages.Group,
				FabricImages.GroupedAscending,
				FabricImages.History,
				FabricImages.Home,
				FabricImages.InfoSolidBlue,
				FabricImages.Link,
				FabricImages.ListIcon100,
				FabricImages.ListIcon103,
				FabricImages.ListIcon104,
				FabricImages.ListIcon105,
				FabricImages.ListIcon107,
				FabricImages.ListIcon171,
				FabricImages.ListIcon1100,
				FabricImages.ListItemIcon100,
				FabricImages.ListItemIcon103,
				FabricImages.ListItemIcon104,
				FabricImages.ListItemIcon105,
				FabricImages.ListItemIcon107,
				FabricImages.ListItemIcon171,
				FabricImages.ListItemIcon1100,
				FabricImages.LocationDot,
				FabricImages.LockSolid,
				FabricImages.Mail,
				FabricImages.MailCheck,
				FabricImages.MailForward,
				FabricImages.MailForwardMirrored,
				FabricImages.MailRepeat,
				FabricImages.MailSolid,
				FabricImages.MiniLink,
				FabricImages.More,
				FabricImages.MoreVertical,
				FabricImages.MoveToFolder,
				FabricImages.OneDriveAdd,
				FabricImages.OneDriveLogo,
				FabricImages.OpenFolderHorizontal,
				FabricImages.Org,
				FabricImages.Page,
				FabricImages.PageAdd,
				FabricImages.PageCheckedin,
				FabricImages.PageCheckedOut,
				FabricImages.PageEdit,
				FabricImages.People,
				FabricImages.Phone,
				FabricImages.PostUpdate,
				FabricImages.PlayResume,
				FabricImages.ProfileSearch,
				FabricImages.ProgressRingDots,
				FabricImages.QueryList,
				FabricImages.RadioBtnOff,
				FabricImages.RadioBtnOn,
				FabricImages.RadioBullet,
				FabricImages.Ratings,
				FabricImages.Recent,
				FabricImages.RecentDocLibrary,
				FabricImages.RecentDocSet,
				FabricImages.RecentFolder,
				FabricImages.Refresh,
				FabricImages.Relationship,
				FabricImages.Rename,
				FabricImages.Save,
				FabricImages.SaveAs,
				FabricImages.Search,
				FabricImages.SearchAndApps,
				FabricImages.SearchLeft,
				FabricImages.Settings,
				FabricImages.Share,
				FabricImages.SharePointLogo,
				FabricImages.SharePointLogoFollowed,
				FabricImages.SharePointLogoLink,
				FabricImages.SharePointLogoLocal,
				FabricImages.SingleColumnEdit,
				FabricImages.SiteScan,
				FabricImages.Sort,
				FabricImages.StatusCircleErrorX,
				FabricImages.StockDown,
				FabricImages.Streaming,
				FabricImages.SyncFolder,
				FabricImages.SyncToPC,
				FabricImages.Tag,
				FabricImages.TagSolid,
				FabricImages.TaskGroup,
				FabricImages.TaskSolid,
				FabricImages.TeamChannel,
				FabricImages.TeamPrivateChannel,
				FabricImages.TeamSharedChannel,
				FabricImages.TeamsLogo,
				FabricImages.TeamsLogo16,
				FabricImages.TeamsLogoInverse,
				FabricImages.TeamsWhite,
				FabricImages.TestSuite,
				FabricImages.TextDocument,
				FabricImages.TextDocumentShared,
				FabricImages.TopTopics,
				FabricImages.UnsyncFolder,
				FabricImages.Up,
				FabricImages.Upload,
				FabricImages.UserFollowed,
				FabricImages.Video,
				FabricImages.ViewDashboard,
				FabricImages.WaffleOffice365,
				FabricImages.Warning,
				FabricImages.WebPublish,
				FabricImages.YammerLogo,
				FabricImages.arrow,
				FabricImages.searchWhite
			};
			// The constants of FabricImages.AdditionalIcons.cs follow, in their ordinal order.
			FabricImages.allValues = FabricImages.withMoreValues(FabricImages.allValues);
			// The logger takes the class name and is used by valueFrom to report names that match
			// no constant.
			FabricImages.Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<FabricImages>.Value.getName());
		}

		/// <summary>
		/// Backing array for values(). It is never returned directly, only as a copy.
		/// </summary>
		[IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static) ]
		private static FabricImages[] allValues;

		/// <summary>
		/// Returns a new array on each call, so callers may change it without affecting allValues
		/// or later calls.
		/// </summary>
		public static FabricImages[] values()
		{
			FabricImages[] array = ( FabricImages[])FabricImages.allValues.Clone();
			global::System.Array.Copy(FabricImages.allValues,0, array, 0, array.Length);
			return array;
		}

		/// <summary>
		/// Strict lookup: unlike valueFrom, an unknown or null name throws from Enum.valueOf
		/// instead of being logged and turned into null.
		/// </summary>
		public static FabricImages valueOf(string str)
		{
			return (FabricImages)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FabricImages>.Value, str);
		}

		/// <summary>
		/// Nested enum of the three loaders. Each constant is its own subclass and overrides the
		/// four-argument getImage to call a different ImgCache method. The shared overloads here
		/// fill in size 16, ImgType.General and enabled true, and build descriptors and keys on top
		/// of that method.
		/// </summary>
		[global::System.Serializable ]
		public abstract class FabricImageType : java.lang.Enum
		{
			/// <summary>
			/// The three instances are created in the static constructor below and read through the
			/// Icon, Filetype and Internal properties.
			/// </summary>
			private static FabricImages.FabricImageType _icon;

			private static FabricImages.FabricImageType _filetype;

			private static FabricImages.FabricImageType _internal;

			public static FabricImageType Icon
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return FabricImages.FabricImageType._icon;
				}
			}

			public static FabricImageType Filetype
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return FabricImages.FabricImageType._filetype;
				}
			}

			public static FabricImageType Internal
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return FabricImages.FabricImageType._internal;
				}
			}

			/// <summary>
			/// The default here is 16 passed directly, not -1. This path does not go through the
			/// size fallback in FabricImages, so getImage(name, 0) called on a loader sends 0 to
			/// ImgCache.
			/// </summary>
			public virtual Image getImage(string name)
			{
				return this.getImage(name, 16);
			}

			public virtual Image getImage(string name, int size)
			{
				return this.getImage(name, size, ImgType.General);
			}

			public virtual Image getImage(string name, ImgType type)
			{
				return this.getImage(name, 16, type);
			}

			public virtual Image getImage(string name, int size, ImgType type)
			{
				return this.getImage(name, size, type, true);
			}

			/// <summary>
			/// Each subclass implements this by running a runnable through JUIUtil.syncExec and
			/// casting what it returns to Image.
			/// </summary>
			public abstract Image getImage(string name, int size, ImgType type, bool isEnabled);

			/// <summary>
			/// Builds the descriptor by fetching the image through this loader's own getImage
			/// inside DescriptorRunnable and wrapping it with ImageDescriptor.createFromImage. The
			/// size is passed on as given, with no fallback.
			/// </summary>
			public virtual ImageDescriptor getDescriptor(string name, int size, ImgType type, bool isEnabled)
			{
				return ( ImageDescriptor) JUIUtil.syncExec(new FabricImages.FabricImageType.DescriptorRunnable(this, name, size, type, isEnabled));
			}

			/// <summary>
			/// Key builders: the key stores this loader together with the name, size and type, and
			/// resolves them only when one of its getters is called.
			/// </summary>
			public virtual ImageKey getImageKey(string name)
			{
				return this.getImageKey(name, 16);
			}

			public virtual ImageKey getImageKey(string name, int size)
			{
				return this.getImageKey(name, size, ImgType.General);
			}

			/// <summary>
			/// Example: Internal.getImageKey("arrow", 24, ImgType.CtxMenu) makes a key whose
			/// getImage() calls Internal.getImage("arrow", 24, CtxMenu, true). The name is passed
			/// on as given, without any lookup in FabricImages.
			/// </summary>
			public virtual ImageKey getImageKey(string name, int size, ImgType type)
			{
				FabricImages.FabricImageType fabricImageType = this;
				return new FabricImages.FabricImageType.TypeImageKey(this, fabricImageType, name, size, type);
			}

			/// <summary>
			/// Private constructor: only the nested subclasses below create instances, each once,
			/// in the static constructor.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private)]
			private FabricImageType(string name, int ordinal) : base(name, ordinal)
			{
			}

			/// <summary>
			/// Ordinals 0, 1 and 2 match the positions in allTypes, which values() copies.
			/// </summary>
			static FabricImageType()
			{
				FabricImages.FabricImageType._icon = new FabricImages.FabricImageType.IconImageType("Icon", 0);
				FabricImages.FabricImageType._filetype = new FabricImages.FabricImageType.FiletypeImageType("Filetype", 1);
				FabricImages.FabricImageType._internal = new FabricImages.FabricImageType.InternalImageType("Internal", 2);
				FabricImages.FabricImageType.allTypes = new FabricImages.FabricImageType[]
				{
					FabricImages.FabricImageType._icon,
					FabricImages.FabricImageType._filetype,
					FabricImages.FabricImageType._internal
				};
			}

			[IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
			private static FabricImages.FabricImageType[] allTypes;

			/// <summary>
			/// Returns a fresh copy on each call, as FabricImages.values() does.
			/// </summary>
			public static FabricImages.FabricImageType[] values()
			{
				FabricImages.FabricImageType[] array = ( FabricImages.FabricImageType[])FabricImages.FabricImageType.allTypes.Clone();
				global::System.Array.Copy(FabricImages.FabricImageType.allTypes,0, array, 0, array.Length);
				return array;
			}

			/// <summary>
			/// Throws for any name other than Icon, Filetype or Internal, with case matching
			/// exactly.
			/// </summary>
			public static FabricImages.FabricImageType valueOf(string str)
			{
				return (FabricImages.FabricImageType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FabricImages.FabricImageType>.Value, str);
			}

			/// <summary>
			/// Loader for most constants: it asks ImgCache.getIconImage with the constant name.
			/// </summary>
			[global::System.Serializable ]
			internal class IconImageType : FabricImages.FabricImageType
			{
				internal IconImageType(string name, int ordinal) : base(name, ordinal)
				{
				}

				/// <summary>
				/// The runnable carries the four arguments. Whatever JUIUtil.syncExec returns is
				/// cast to Image.
				/// </summary>
				public override Image getImage(string name, int size, ImgType type, bool isEnabled)
				{
					return ( Image) JUIUtil.syncExec(new FabricImages.FabricImageType.IconImageType.IconImageRunnable(this, name, size, type, isEnabled));
				}

				/// <summary>
				/// Holds the arguments so the ImgCache call can run inside syncExec. The typed run
				/// and the interface run give the same result.
				/// </summary>
				internal class IconImageRunnable :  RunnableWithResult
				{
					internal FabricImages.FabricImageType.IconImageType owner;

					public virtual Image run()
					{
						return ImgCache.getInstance().getIconImage(this.name, this.size, this.type, this.isEnabled);
					}

					internal IconImageRunnable(FabricImages.FabricImageType.IconImageType owner, string name, int size, ImgType type, bool isEnabled)
					{
						this.owner = owner;
						this.name = name;
						this.size = size;
						this.type = type;
						this.isEnabled = isEnabled;
					}

					  /// <summary>
					  /// Explicit interface form that returns the typed run() result as object, for
					  /// callers that see only RunnableWithResult.
					  /// </summary>
					  object  RunnableWithResult.run()
					{
						return this.run();
					}

					private string name;

					private int size;

					private ImgType type;

					private bool isEnabled;
				}
			}

			/// <summary>
			/// Loader for file-type images. The string argument is treated as a file type, here a
			/// constant name such as DocSet or Folder.
			/// </summary>
			[global::System.Serializable ]
			internal class FiletypeImageType : FabricImages.FabricImageType
			{
				internal FiletypeImageType(string name, int ordinal) : base(name, ordinal)
				{
				}

				/// <summary>
				/// The parameter named type holds the file-type string and itype holds the ImgType.
				/// The runnable passes them to getFileTypeImage in that role.
				/// </summary>
				public override Image getImage(string type, int size, ImgType itype, bool isEnabled)
				{
					return ( Image) JUIUtil.syncExec(new FabricImages.FabricImageType.FiletypeImageType.FiletypeImageRunnable(this, type, size, itype, isEnabled));
				}

				/// <summary>
				/// Same shape as the icon runnable, but the call goes to ImgCache.getFileTypeImage.
				/// </summary>
				internal class FiletypeImageRunnable :  RunnableWithResult
				{
					internal FabricImages.FabricImageType.FiletypeImageType owner;

					public virtual Image run()
					{
						return ImgCache.getInstance().getFileTypeImage(this.fileType, this.size, this.type, this.isEnabled);
					}

					internal FiletypeImageRunnable(FabricImages.FabricImageType.FiletypeImageType owner, string fileType, int size, ImgType type, bool isEnabled)
					{
						this.owner = owner;
						this.fileType = fileType;
						this.size = size;
						this.type = type;
						this.isEnabled = isEnabled;
					}

					  object  RunnableWithResult.run()
					{
						return this.run();
					}

					private string fileType;

					private int size;

					private ImgType type;

					private bool isEnabled;
				}
			}

			/// <summary>
			/// Loader that serves images from ImgCache.getInternalIconImage.
			/// </summary>
			[global::System.Serializable ]
			internal class InternalImageType : FabricImages.FabricImageType
			{
				internal InternalImageType(string name, int ordinal) : base(name, ordinal)
				{
				}

				public override Image getImage(string name, int size, ImgType type, bool isEnabled)
				{
					return ( Image) JUIUtil.syncExec(new FabricImages.FabricImageType.InternalImageType.InternalImageRunnable(this, name, size, type, isEnabled));
				}

				internal class InternalImageRunnable :  RunnableWithResult
				{
					internal FabricImages.FabricImageType.InternalImageType owner;

					public virtual Image run()
					{
						return ImgCache.getInstance().getInternalIconImage(this.name, this.size, this.type, this.isEnabled);
					}

					internal InternalImageRunnable(FabricImages.FabricImageType.InternalImageType owner, string name, int size, ImgType type, bool isEnabled)
					{
						this.owner = owner;
						this.name = name;
						this.size = size;
						this.type = type;
						this.isEnabled = isEnabled;
					}

					  object  RunnableWithResult.run()
					{
						return this.run();
					}

					private string name;

					private int size;

					private ImgType type;

					private bool isEnabled;
				}
			}

			/// <summary>
			/// Runs inside syncExec. It calls owner.getImage, which for all three loaders goes
			/// through syncExec again, and wraps a non-null result.
			/// </summary>
			internal class DescriptorRunnable :  RunnableWithResult
			{
				internal FabricImages.FabricImageType owner;

				/// <summary>
				/// A null image gives a null descriptor rather than an exception. Otherwise
				/// createFromImage builds the descriptor from the image just returned by the
				/// loader.
				/// </summary>
				public virtual ImageDescriptor run()
				{
					Image image = this.owner.getImage(this.name, this.size, this.type, this.isEnabled);
					return (image == null) ? null : ImageDescriptor.createFromImage(image);
				}

				internal DescriptorRunnable(FabricImages.FabricImageType owner, string name, int size, ImgType type, bool isEnabled)
				{
					this.owner = owner;
					this.name = name;
					this.size = size;
					this.type = type;
					this.isEnabled = isEnabled;
				}

				  object  RunnableWithResult.run()
				{
					return this.run();
				}

				private string name;

				private int size;

				private ImgType type;

				private bool isEnabled;
			}

			/// <summary>
			/// Key returned by getImageKey. Unlike SizedImageKey it keeps the size exactly as
			/// given, with no fallback for zero or below.
			/// </summary>
			internal class TypeImageKey :  ImageKey
			{
				/// <summary>
				/// Goes through the three-argument overload, which adds enabled true.
				/// </summary>
				public virtual Image getImage()
				{
					return this.imageType.getImage(this.name, this.size, this.type);
				}

				/// <summary>
				/// The enabled and disabled paths differ only in the last flag passed to the
				/// loader.
				/// </summary>
				public virtual Image getDisabledImage()
				{
					return this.imageType.getImage(this.name, this.size, this.type, false);
				}

				public virtual ImageDescriptor getDescriptor()
				{
					return this.imageType.getDescriptor(this.name, this.size, this.type, true);
				}

				public virtual ImageDescriptor getDisabledDescriptor()
				{
					return this.imageType.getDescriptor(this.name, this.size, this.type, false);
				}

				/// <summary>
				/// getImageKey passes the same loader as both owner and imageType. The getters use
				/// imageType.
				/// </summary>
				internal TypeImageKey(FabricImages.FabricImageType owner, FabricImages.FabricImageType imageType, string name, int size, ImgType type)
				{
					this.owner = owner;
					this.imageType = imageType;
					this.name = name;
					this.size = size;
					this.type = type;
				}

				internal FabricImages.FabricImageType owner;

				private string name;

				private int size;

				private ImgType type;

				private FabricImages.FabricImageType imageType;
			}
		}
		/// <summary>
		/// Key for toolbar use. It always asks for ImgType.ToolBar at the constant's default size,
		/// since every call passes -1 or nothing.
		/// </summary>
		internal class ToolbarImageKey :  ImageKey
		{
			public virtual Image getImage()
			{
				return this.image.getImage(ImgType.ToolBar);
			}

			public virtual ImageDescriptor getDescriptor()
			{
				return this.image.getDescriptor(ImgType.ToolBar);
			}

			/// <summary>
			/// Passes -1 explicitly because there is no getDisabledImage overload that takes only
			/// an ImgType. The -1 falls back to the constant's default size.
			/// </summary>
			public virtual Image getDisabledImage()
			{
				return this.image.getDisabledImage(-1, ImgType.ToolBar);
			}

			public virtual ImageDescriptor getDisabledDescriptor()
			{
				return this.image.getDisabledDescriptor(-1, ImgType.ToolBar);
			}

			/// <summary>
			/// Stores the constant twice, as owner and image. The getters read image.
			/// </summary>
			internal ToolbarImageKey(FabricImages owner, FabricImages image)
			{
				this.owner = owner;
				this.image = image;
			}

			internal FabricImages owner;

			private FabricImages image;
		}
		/// <summary>
		/// Key for menu use. It always asks for ImgType.CtxMenu at the constant's default size, since
		/// every call passes -1 or nothing.
		/// </summary>
		internal class MenuImageKey :  ImageKey
		{
			public virtual Image getImage()
			{
				return this.image.getImage(ImgType.CtxMenu);
			}

			public virtual ImageDescriptor getDescriptor()
			{
				return this.image.getDescriptor(ImgType.CtxMenu);
			}

			/// <summary>
			/// Same reason as in ToolbarImageKey: no getDisabledImage(ImgType) overload exists, so
			/// -1 selects the default size.
			/// </summary>
			public virtual Image getDisabledImage()
			{
				return this.image.getDisabledImage(-1, ImgType.CtxMenu);
			}

			public virtual ImageDescriptor getDisabledDescriptor()
			{
				return this.image.getDisabledDescriptor(-1, ImgType.CtxMenu);
			}

			/// <summary>
			/// forMenu() passes this same constant as both arguments. The getters read image.
			/// </summary>
			internal MenuImageKey(FabricImages owner, FabricImages image)
			{
				this.owner = owner;
				this.image = image;
			}

			internal FabricImages owner;

			private FabricImages image;
		}
		/// <summary>
		/// Provider that toColor passes to ImgCache.getImage. createImage recolors the constant's
		/// default enabled General image with the color's RGB value. The color's alpha plays no
		/// part, because only getRGB() is passed on.
		/// </summary>
		internal class ColoredImageProvider :  ImgCache.ImageCacheProvider
		{
			public virtual Image createImage()
			{
				// owner.getImage() goes through the constant's own loader first. If that returns
				// null, changeImageColor receives null.
				return ImgCache.changeImageColor(this.owner.getImage(), this.color.getRGB());
			}

			internal ColoredImageProvider(FabricImages owner, Color color)
			{
				this.owner = owner;
				this.color = color;
			}

			internal FabricImages owner;

			private Color color;
		}
		/// <summary>
		/// Key for a fixed size. It always uses ImgType.General, and zero or below falls back to the
		/// default of 16.
		/// </summary>
		internal class SizedImageKey : java.lang.Object ,  ImageKey
		{
			/// <summary>
			/// Example: fromSize(32).getImage() calls getImage(32), which asks the loader for 32
			/// with ImgType.General and enabled true. fromSize(0) would ask for 16.
			/// </summary>
			public virtual Image getImage()
			{
				return this.image.getImage(this.size);
			}

			public virtual ImageDescriptor getDescriptor()
			{
				return this.image.getDescriptor(this.size);
			}

			/// <summary>
			/// The disabled getters use the same stored size, so the enabled and disabled images of
			/// one key share a size.
			/// </summary>
			public virtual Image getDisabledImage()
			{
				return this.image.getDisabledImage(this.size);
			}

			public virtual ImageDescriptor getDisabledDescriptor()
			{
				return this.image.getDisabledDescriptor(this.size);
			}

			/// <summary>
			/// fromSize passes this same constant as owner and image. The size is stored unchanged,
			/// and the fallback for zero or below happens later in the constant's getters.
			/// </summary>
			internal SizedImageKey(FabricImages owner, FabricImages image, int size)
			{
				this.owner = owner;
				this.image = image;
				this.size = size;
			}

			internal FabricImages owner;

			private FabricImages image;

			private int size;
		}
	}
}
