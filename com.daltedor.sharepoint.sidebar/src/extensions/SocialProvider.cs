/*
 * Defines a fixed set of named social-server settings as Java-style enum constants and resolves
 * each one's value when it is read. A read goes through instance(), which finds the provider for
 * the current server configuration, asks it for the text stored under the constant, and falls back
 * to the constant's built-in default only when that text is null. isTrue, isFalse and getInt then
 * interpret that resolved text, and the methods ending in For do the same against a site
 * configuration the caller passes in. The static constructor creates 27 constants with fixed
 * ordinals, then appends one constant for each entry of extraKeys, which the name-based properties
 * reach through valueOf.
 */
using IKVM.Attributes;
using System;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// Each constant names a setting read from the social server's provider; the constant's name is
	/// the key, and _fieldOrConstant holds the built-in fallback used when the server returns null.
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/SocialProvider;>;")]
	[Serializable]
	public sealed class SocialProvider : java.lang.Enum
	{
		/// <summary>
		/// Each constant field is assigned in the static constructor and read through the matching
		/// public property further down; the ordinal given there, 0 for this one, is its position
		/// in values().
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _enableDefaultMicroBlogging;

		/// <summary>
		/// One of four constants among the first 27 that carry a built-in default; its fallback
		/// text is "true", used whenever the server returns null for this key.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _microBloggerShowOldComment;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _microBloggerShowComicBalloon;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _myNetworkTitle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _addColleaguesUpdateFilter;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _colleaguesViewImageText;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _colleaguesViewName;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _computingSuggestionsMessage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _hasSpecializedColleagueActions;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _addColleaguesText;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _useSelectedCheckMarkInActivityFilters;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _supportsPagingInUserActivities;

		/// <summary>
		/// Fallback text is "100", but a server value such as "25" replaces it entirely, since the
		/// default is consulted only when the server text is null.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _defaultMaxNumberOfActivities;

		/// <summary>
		/// Shares the fallback "100" with DefaultMaxNumberOfActivities, yet each is looked up under
		/// its own key, so the server can set the two apart.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _defaultMaxNumberOfFullBusinessCardActivities;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _activityParamsControlIconTooltip;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _commentsSortOrderAscending;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _extendedModeAllowed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _supportsPagingInProfileSearch;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _useAlternativeProfileLayout;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _supportStatusUpdates;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _useProfileUpdatesForStatus;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _refreshAfterPostUpdate;

		/// <summary>
		/// Unlike the two activity limits, this and DefaultPostTextMaxLength have no fallback, so
		/// what getInt returns for them rests wholly on the server text.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _defaultFlagTextMaxLength;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _defaultPostTextMaxLength;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _areSearchTokensCompressed;

		/// <summary>
		/// Fallback text "true"; MicroBloggerShowOldComment is the only other constant with a true
		/// default.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _supportsShareLocations;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SocialProvider _noVisibleColumnsMessage;

		/// <summary>
		/// Each property returns its constant field unchanged; because all the fields are filled in
		/// the static constructor, the first read of any of them runs that constructor beforehand.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider EnableDefaultMicroBlogging => _enableDefaultMicroBlogging;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider MicroBloggerShowOldComment => _microBloggerShowOldComment;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider MicroBloggerShowComicBalloon => _microBloggerShowComicBalloon;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider MyNetworkTitle => _myNetworkTitle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider AddColleaguesUpdateFilter => _addColleaguesUpdateFilter;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider ColleaguesViewImageText => _colleaguesViewImageText;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider ColleaguesViewName => _colleaguesViewName;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider ComputingSuggestionsMessage => _computingSuggestionsMessage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider HasSpecializedColleagueActions => _hasSpecializedColleagueActions;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider AddColleaguesText => _addColleaguesText;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider UseSelectedCheckMarkInActivityFilters => _useSelectedCheckMarkInActivityFilters;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider SupportsPagingInUserActivities => _supportsPagingInUserActivities;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider DefaultMaxNumberOfActivities => _defaultMaxNumberOfActivities;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider DefaultMaxNumberOfFullBusinessCardActivities => _defaultMaxNumberOfFullBusinessCardActivities;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider ActivityParamsControlIconTooltip => _activityParamsControlIconTooltip;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider CommentsSortOrderAscending => _commentsSortOrderAscending;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider ExtendedModeAllowed => _extendedModeAllowed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider SupportsPagingInProfileSearch => _supportsPagingInProfileSearch;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider UseAlternativeProfileLayout => _useAlternativeProfileLayout;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider SupportStatusUpdates => _supportStatusUpdates;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider UseProfileUpdatesForStatus => _useProfileUpdatesForStatus;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider RefreshAfterPostUpdate => _refreshAfterPostUpdate;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider DefaultFlagTextMaxLength => _defaultFlagTextMaxLength;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider DefaultPostTextMaxLength => _defaultPostTextMaxLength;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider AreSearchTokensCompressed => _areSearchTokensCompressed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider SupportsShareLocations => _supportsShareLocations;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SocialProvider NoVisibleColumnsMessage => _noVisibleColumnsMessage;

		/// <summary>
		/// Built-in default as a string, or null when the constant has none. Boolean defaults are
		/// stored as "true"/"false" and integer defaults as decimal text, so every getter can parse
		/// the same form.
		/// </summary>
		internal string _fieldOrConstant;

		/// <summary>
		/// Holds the constants in ordinal order; the static constructor first fills it with the 27
		/// named ones and then swaps in a longer array that also carries the extraKeys constants.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static SocialProvider[] _values;

		/// <summary>
		/// Resolves the provider for the server configuration the sidebar currently uses, on every
		/// call, so a change of server is picked up without caching.
		/// </summary>
		[LineNumberTable(66)]
		public static IResourceProvider.ISocialProvider instance()
		{
			// Chains three lookups: the current social server configuration, the resource provider
			// for it, and that provider's social provider, so every getString and isTrue call pays
			// for all three.
			return ResourceProvider.instance(com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration()).getSocialProvider();
		}

		/// <summary>
		/// Negation of isTrue, so a setting with no server value and no default reads as false in
		/// isTrue and true here.
		/// </summary>
		[LineNumberTable(71)]
		public bool isFalse()
		{
			int result;
			// The int flag is just the inverse of isTrue, turned back into a bool by the
			// comparison at the return.
			if (isTrue())
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		[LineNumberTable(76)]
		public bool isTrue()
		{
			// Interprets whatever getString resolves, so a server value takes precedence and the
			// default applies only when the server gives null.
			return JTextUtil.isTrue(getString());
		}

		[LineNumberTable(new byte[]
	{
		159,
		122,
		98,
		109
	})]
		public string getString()
		{
			// The provider receives the constant itself, not its name text, as the lookup key.
			string @string = instance().getString(this);
			// Only null triggers the fallback: any non-null server text, even one that parses as
			// neither a flag nor a number, is returned as is and hides the default.
			return (@string != null) ? @string : _fieldOrConstant;
		}

		/// <summary>
		/// Returns -1 when the resolved text cannot be parsed as an integer, including when there
		/// is no value at all. For example DefaultMaxNumberOfActivities yields 100 with no server
		/// value, while DefaultPostTextMaxLength yields -1.
		/// </summary>
		[LineNumberTable(98)]
		public int getInt()
		{
			// Because it goes through getString, a server text of "25" for
			// DefaultMaxNumberOfActivities wins over the built-in "100".
			return JTextUtil.invParseInt(getString(), -1);
		}

		/// <summary>
		/// Constant with no default; its getters depend entirely on the server value.
		/// </summary>
		[LineNumberTable(59)]
		private SocialProvider(string str, int i)
	: base(str, i)
		{
			// With a null fallback, getString returns exactly what the server gives, null
			// included.
			_fieldOrConstant = null;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Stores the flag as "true" or "false" so isTrue reads the default the same way it reads
		/// server text.
		/// </summary>
		[LineNumberTable(new byte[]
	{
		159,
		127,
		129,
		67
	})]
		private SocialProvider(string str, int i, bool defVal)
	: base(str, i)
		{
			_fieldOrConstant = java.lang.Boolean.toString(defVal);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Stores the integer as decimal text, e.g. 100 becomes "100", which getInt parses back.
		/// </summary>
		[LineNumberTable(61)]
		private SocialProvider(string str, int i, int defVal)
	: base(str, i)
		{
			_fieldOrConstant = java.lang.Integer.toString(defVal);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same lookup as getString, but against the given site configuration instead of the
		/// current server, for querying a server other than the active one.
		/// </summary>
		[LineNumberTable(new byte[]
	{
		159,
		119,
		66,
		115
	})]
		public string getStringFor(ISiteConfiguration candidateSocial)
		{
			// Builds the provider from the given configuration rather than calling instance(), so
			// the current server configuration is not consulted at all.
			string @string = ResourceProvider.instance(candidateSocial).getSocialProvider().getString(this);
			// Applies the same null-only fallback as getString, so a constant's default is shared
			// by both lookups.
			return (@string != null) ? @string : _fieldOrConstant;
		}

		[LineNumberTable(new byte[]
	{
		159,
		138,
		98,
		108,
		102,
		114,
		145,
		108,
		102,
		113,
		113,
		113,
		113,
		113,
		146,
		109,
		102,
		114,
		116,
		116,
		114,
		146,
		109,
		102,
		114,
		114,
		114,
		146,
		109,
		102,
		114,
		146,
		114,
		147,
		109,
		230,
		24
	})]
		static SocialProvider()
		{
			// Ordinals run from 0 to 26 in declaration order and must agree with the positions in
			// the _values array below and with the __Enum mirror.
			_enableDefaultMicroBlogging = new SocialProvider("EnableDefaultMicroBlogging", 0);
			_microBloggerShowOldComment = new SocialProvider("MicroBloggerShowOldComment", 1, defVal: true);
			_microBloggerShowComicBalloon = new SocialProvider("MicroBloggerShowComicBalloon", 2);
			_myNetworkTitle = new SocialProvider("MyNetworkTitle", 3);
			_addColleaguesUpdateFilter = new SocialProvider("AddColleaguesUpdateFilter", 4);
			_colleaguesViewImageText = new SocialProvider("ColleaguesViewImageText", 5);
			_colleaguesViewName = new SocialProvider("ColleaguesViewName", 6);
			_computingSuggestionsMessage = new SocialProvider("ComputingSuggestionsMessage", 7);
			_hasSpecializedColleagueActions = new SocialProvider("HasSpecializedColleagueActions", 8);
			_addColleaguesText = new SocialProvider("AddColleaguesText", 9);
			_useSelectedCheckMarkInActivityFilters = new SocialProvider("UseSelectedCheckMarkInActivityFilters", 10);
			_supportsPagingInUserActivities = new SocialProvider("SupportsPagingInUserActivities", 11);
			// A plain int third argument selects the int overload, which stores the text "100".
			_defaultMaxNumberOfActivities = new SocialProvider("DefaultMaxNumberOfActivities", 12, 100);
			_defaultMaxNumberOfFullBusinessCardActivities = new SocialProvider("DefaultMaxNumberOfFullBusinessCardActivities", 13, 100);
			_activityParamsControlIconTooltip = new SocialProvider("ActivityParamsControlIconTooltip", 14);
			_commentsSortOrderAscending = new SocialProvider("CommentsSortOrderAscending", 15);
			_extendedModeAllowed = new SocialProvider("ExtendedModeAllowed", 16);
			_supportsPagingInProfileSearch = new SocialProvider("SupportsPagingInProfileSearch", 17);
			_useAlternativeProfileLayout = new SocialProvider("UseAlternativeProfileLayout", 18);
			_supportStatusUpdates = new SocialProvider("SupportStatusUpdates", 19);
			_useProfileUpdatesForStatus = new SocialProvider("UseProfileUpdatesForStatus", 20);
			_refreshAfterPostUpdate = new SocialProvider("RefreshAfterPostUpdate", 21);
			_defaultFlagTextMaxLength = new SocialProvider("DefaultFlagTextMaxLength", 22);
			_defaultPostTextMaxLength = new SocialProvider("DefaultPostTextMaxLength", 23);
			_areSearchTokensCompressed = new SocialProvider("AreSearchTokensCompressed", 24);
			_supportsShareLocations = new SocialProvider("SupportsShareLocations", 25, defVal: true);
			_noVisibleColumnsMessage = new SocialProvider("NoVisibleColumnsMessage", 26);
			// Backing array for values(); it is never handed out directly, so callers cannot
			// reorder or replace the constants.
			_values = new SocialProvider[27]
			{
				_enableDefaultMicroBlogging,
				_microBloggerShowOldComment,
				_microBloggerShowComicBalloon,
				_myNetworkTitle,
				_addColleaguesUpdateFilter,
				_colleaguesViewImageText,
				_colleaguesViewName,
				_computingSuggestionsMessage,
				_hasSpecializedColleagueActions,
				_addColleaguesText,
				_useSelectedCheckMarkInActivityFilters,
				_supportsPagingInUserActivities,
				_defaultMaxNumberOfActivities,
				_defaultMaxNumberOfFullBusinessCardActivities,
				_activityParamsControlIconTooltip,
				_commentsSortOrderAscending,
				_extendedModeAllowed,
				_supportsPagingInProfileSearch,
				_useAlternativeProfileLayout,
				_supportStatusUpdates,
				_useProfileUpdatesForStatus,
				_refreshAfterPostUpdate,
				_defaultFlagTextMaxLength,
				_defaultPostTextMaxLength,
				_areSearchTokensCompressed,
				_supportsShareLocations,
				_noVisibleColumnsMessage
			};
			// The further settings, without a built-in default, after the ones above.
			SocialProvider[] all = new SocialProvider[_values.Length + extraKeys.Length];
			// Copies the 27 named constants first, so they keep ordinals 0 to 26 at the front of
			// the combined array.
			System.Array.Copy(_values, all, _values.Length);
			// extraKeys is already set at this point, because C# runs static field initializers
			// before the body of the static constructor.
			for (int k = 0; k < extraKeys.Length; k++)
			{
				// Each extra constant takes the next ordinal, so "fet" becomes 27 and
				// "ActivityLocalTimezone", the 21st key, becomes 47; none of them has a fallback
				// value.
				all[_values.Length + k] = new SocialProvider(extraKeys[k], _values.Length + k);
			}
			// Replacing _values makes values() return all 48 constants from here on, while the 27
			// named fields still point to the same objects.
			_values = all;
		}

		/// <summary>
		/// The order of this list fixes the ordinals of the extra constants, so inserting or moving
		/// a key shifts every later ordinal, and a repeated key would create two constants with one
		/// name.
		/// </summary>
		private static readonly string[] extraKeys = new string[] { "fet", "TEST", "Enabled", "feb", "fea", "__n6ff4d4e5856501f7da05075a", "SupportsActivityStream", "SocialMySiteAddToNetworkAction", "SOCIAL_ACTIONS", "SHOW_REPORTTOS", "NotifyColleagues", "HideFilterIcons", "GlobalFlag_bPD_SPSocialSharedObjectsAreAdded", "FollowingTitle", "FollowUser", "FollowActionTitle", "EnableNewsFeed", "EnableMicroBlogging", "ECO_FEATURES", "Default", "ActivityLocalTimezone" };

		/// <summary>
		/// Unlike the named properties, which read a stored field, this looks the name up through
		/// valueOf on every access instead of keeping a reference.
		/// </summary>
		private static SocialProvider extra(string name)
		{
			return valueOf(name);
		}

		/// <summary>
		/// Each of these properties repeats its name from extraKeys; the two spellings must stay
		/// identical, since the lookup matches by exact name.
		/// </summary>
		public static SocialProvider fet => extra("fet");

		public static SocialProvider TEST => extra("TEST");

		public static SocialProvider Enabled => extra("Enabled");

		public static SocialProvider feb => extra("feb");

		public static SocialProvider fea => extra("fea");

		public static SocialProvider __n6ff4d4e5856501f7da05075a => extra("__n6ff4d4e5856501f7da05075a");

		public static SocialProvider SupportsActivityStream => extra("SupportsActivityStream");

		public static SocialProvider SocialMySiteAddToNetworkAction => extra("SocialMySiteAddToNetworkAction");

		public static SocialProvider SOCIAL_ACTIONS => extra("SOCIAL_ACTIONS");

		public static SocialProvider SHOW_REPORTTOS => extra("SHOW_REPORTTOS");

		public static SocialProvider NotifyColleagues => extra("NotifyColleagues");

		public static SocialProvider HideFilterIcons => extra("HideFilterIcons");

		public static SocialProvider GlobalFlag_bPD_SPSocialSharedObjectsAreAdded => extra("GlobalFlag_bPD_SPSocialSharedObjectsAreAdded");

		public static SocialProvider FollowingTitle => extra("FollowingTitle");

		public static SocialProvider FollowUser => extra("FollowUser");

		public static SocialProvider FollowActionTitle => extra("FollowActionTitle");

		public static SocialProvider EnableNewsFeed => extra("EnableNewsFeed");

		public static SocialProvider EnableMicroBlogging => extra("EnableMicroBlogging");

		public static SocialProvider ECO_FEATURES => extra("ECO_FEATURES");

		/// <summary>
		/// A settings key that happens to be called Default; it is unrelated to the defaultValue
		/// property, which returns a constant's built-in fallback.
		/// </summary>
		public static SocialProvider Default => extra("Default");

		/// <summary>True when the provider gives activity dates in local time instead of UTC.</summary>
		public static SocialProvider ActivityLocalTimezone => extra("ActivityLocalTimezone");

		/// <summary>
		/// Constant with a text default; no constant created in the static constructor uses this
		/// overload.
		/// </summary>
		[LineNumberTable(60)]
		private SocialProvider(string str, int i, string defVal)
	: base(str, i)
		{
			// Stores the text unchanged, so passing null here behaves like the two-argument
			// constructor.
			_fieldOrConstant = defVal;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Truth test against a given site configuration instead of the current server; null from
		/// the server falls back to the default.
		/// </summary>
		[LineNumberTable(87)]
		public bool isTrueFor(ISiteConfiguration candidateSocial)
		{
			// Differs from isTrue only in where the text comes from; both interpret it through
			// JTextUtil.isTrue.
			return JTextUtil.isTrue(getStringFor(candidateSocial));
		}

		/// <summary>
		/// Image lookup is delegated to the current server's provider, so the result depends on
		/// which server is active.
		/// </summary>
		[LineNumberTable(103)]
		public static org.eclipse.swt.graphics.Image getImage(string imageKey)
		{
			// Static and not tied to any constant: imageKey is a free-form name handed straight to
			// the current server's provider.
			return instance().getImage(imageKey);
		}

		/// <summary>
		/// Returns a fresh copy on each call, so callers may modify the array without affecting the
		/// constants.
		/// </summary>
		[LineNumberTable(1)]
		public static SocialProvider[] values()
		{
			// The copy is taken from whatever _values holds, which after static construction
			// includes the extraKeys constants, so the result has 48 entries.
			SocialProvider[] array = _values;
			SocialProvider[] array2 = array;
			int num = 0;
			int num2;
			SocialProvider[] array3 = new SocialProvider[num2 = array2.Length];
			SocialProvider[] array4 = array3;
			Array.Copy(array, num, array3, 0, num2);
			return array4;
		}

		/// <summary>
		/// Throws for a name that matches no constant, following java.lang.Enum.valueOf; matching
		/// is by exact constant name.
		/// </summary>
		[LineNumberTable(1)]
		public static SocialProvider valueOf(string str)
		{
			// The extra properties rely on this method to turn an extraKeys name back into its
			// constant.
			return (SocialProvider)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SocialProvider>.Value, str);
		}

		/// <summary>
		/// Exposes the built-in fallback only, never the server value.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Final)]
		[HideFromJava]
		public string defaultValue
		{
			// Reads the field directly, so for a constant without a fallback it returns null even
			// when the server does have a value.
			get
			{
				return _fieldOrConstant;
			}
			private set
			{
				_fieldOrConstant = value;
			}
		}

		/// <summary>
		/// Mirror of the constants for .NET callers; its order must match the ordinals given in the
		/// static constructor.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Lists only the 27 constants from the first block of the static constructor; the
			/// constants appended from extraKeys, ordinals 27 to 47, have no member in this mirror.
			/// </summary>
			EnableDefaultMicroBlogging,
			MicroBloggerShowOldComment,
			MicroBloggerShowComicBalloon,
			MyNetworkTitle,
			AddColleaguesUpdateFilter,
			ColleaguesViewImageText,
			ColleaguesViewName,
			ComputingSuggestionsMessage,
			HasSpecializedColleagueActions,
			AddColleaguesText,
			UseSelectedCheckMarkInActivityFilters,
			SupportsPagingInUserActivities,
			DefaultMaxNumberOfActivities,
			DefaultMaxNumberOfFullBusinessCardActivities,
			ActivityParamsControlIconTooltip,
			CommentsSortOrderAscending,
			ExtendedModeAllowed,
			SupportsPagingInProfileSearch,
			UseAlternativeProfileLayout,
			SupportStatusUpdates,
			UseProfileUpdatesForStatus,
			RefreshAfterPostUpdate,
			DefaultFlagTextMaxLength,
			DefaultPostTextMaxLength,
			AreSearchTokensCompressed,
			SupportsShareLocations,
			NoVisibleColumnsMessage
		}
	}
}
