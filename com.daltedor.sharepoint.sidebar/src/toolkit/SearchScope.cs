/*
 * Defines the contract for a search scope in the sidebar's search control. Each scope reports a
 * Type, texts for its menu entry, tooltip and watermark, an image and a few behaviour flags, and
 * it receives callbacks for text changes, Enter, clear and activation. The nested interfaces form
 * a chain that adds, in turn, a site configuration, then a search provider with a target location
 * and custom scope, then a content library. Adapter supplies defaults and bases equality on
 * watermark and menu entry, and ConfigurationAdapter builds on it with one stored
 * ISiteConfiguration. Type is a Java-style enum of the scope kinds.
 */
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public interface SearchScope
	{
		bool isAutoCompletionEnabled();

		SearchScope.Type getScopeType();

		void onTextModify(string str);

		void onClear();

		void onEnter(string str);

		string getMenuEntry();

		string getTooltip();

		global::org.eclipse.swt.graphics.Image getImage();

		string getWatermark();

		bool onActivated();

		bool isAutoEliipsisEnabled();

		bool doNotLimitLenght();

		public interface WithConfiguration : SearchScope
		{
			ISiteConfiguration getConfiguration();
		}

		/// <summary>
		/// Adds search-provider access to a configured scope; ConfigurationAdapter is the shown
		/// implementation and takes the provider from its configuration.
		/// </summary>
		public interface DocumentSearch : WithConfiguration, SearchScope
		{
			IResourceProvider.ISearchProvider searchInstance();

			string getTargetLocationName();

			string getCustomScope();
		}

		/// <summary>
		/// The deepest level of the chain: a WithLibrary scope also answers every DocumentSearch
		/// and WithConfiguration call.
		/// </summary>
		public interface WithLibrary : DocumentSearch, WithConfiguration, SearchScope
		{
			ContentLibrary getLibrary();
		}

		/// <summary>
		/// Java-style enum: each constant is a private instance created once in the static
		/// constructor, with its name and an ordinal equal to its slot in values().
		/// </summary>
		[global::System.Serializable]
		public sealed class Type : global::java.lang.Enum
		{
			private static Type _filter;

			private static Type _businessCard;

			private static Type _peopleSearch;

			private static Type _customScope;

			private static Type _folderSearch;

			private static Type _channelSearch;

			private static Type _librarySearch;

			private static Type _listSearch;

			private static Type _teamSearch;

			private static Type _siteSearch;

			private static Type _allTeamsSearch;

			private static Type _allLocationsSearch;

			private static Type _globalSiteSearch;

			private static Type _gotoLocation;

			private static Type _outlook;

			private static Type _outlookFolder;

			private static Type _jjt;

			private static Type _jju;

			/// <summary>
			/// True for kinds that have no menu text; getDisplayName then returns an empty string
			/// instead of asking SideBarMessages.
			/// </summary>
			private bool _noMenuEntry;

			private static Type[] _values;

			public static Type Outlook => _outlook;

			public static Type OutlookFolder => _outlookFolder;

			// The search panel's names for the filter, business card and people scopes.
			public static Type jji => _filter;

			public static Type jjj => _businessCard;

			public static Type jjk => _peopleSearch;

			/// <summary>
			/// jjt and jju are created with no menu entry, like Filter, BusinessCard and
			/// CustomScope.
			/// </summary>
			public static Type jjt => _jjt;

			public static Type jju => _jju;

			/// <summary>The text filter scope, under the name some views use.</summary>
			public static Type TEXT_FILTER => _filter;

			/// <summary>People search, under the name some views use.</summary>
			public static Type People => _peopleSearch;

			/// <summary>
			/// Several constants can be reached under more than one name; Filter, for instance, is
			/// also returned by jji and TEXT_FILTER.
			/// </summary>
			public static Type Filter
			{
				get { return _filter; }
			}

			public static Type BusinessCard
			{
				get { return _businessCard; }
			}

			public static Type PeopleSearch
			{
				get { return _peopleSearch; }
			}

			public static Type CustomScope
			{
				get { return _customScope; }
			}

			public static Type FolderSearch
			{
				get { return _folderSearch; }
			}

			public static Type ChannelSearch
			{
				get { return _channelSearch; }
			}

			public static Type LibrarySearch
			{
				get { return _librarySearch; }
			}

			public static Type ListSearch
			{
				get { return _listSearch; }
			}

			public static Type TeamSearch
			{
				get { return _teamSearch; }
			}

			public static Type SiteSearch
			{
				get { return _siteSearch; }
			}

			public static Type AllTeamsSearch
			{
				get { return _allTeamsSearch; }
			}

			public static Type AllLocationsSearch
			{
				get { return _allLocationsSearch; }
			}

			public static Type GlobalSiteSearch
			{
				get { return _globalSiteSearch; }
			}

			public static Type GotoLocation
			{
				get { return _gotoLocation; }
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public string getDisplayName()
			{
				Type type = this;
				// Example: SiteSearch was built with the flag false, so its text comes from
				// SideBarMessages.getMenuEntry; Filter was built with true and yields an empty
				// string.
				if (!_noMenuEntry)
				{
					return SideBarMessages.getMenuEntry(type);
				}
				return "";
			}

			public static Type[] values()
			{
				// Returns a copy so callers cannot reorder or overwrite the shared _values array
				// whose order matches the ordinals.
				Type[] copy = new Type[_values.Length];
				global::java.lang.System.arraycopy(_values, 0, copy, 0, copy.Length);
				return copy;
			}

			private Type(string str, int i, bool noMenuEntry)
				: base(str, i)
			{
				_noMenuEntry = noMenuEntry;
			}

			/// <summary>
			/// The two-argument form defaults noMenuEntry to false, so only constants built with an
			/// explicit true hide their menu entry.
			/// </summary>
			private Type(string str, int i)
				: this(str, i, false)
			{
			}

			static Type()
			{
				// Every constant must exist before _values is filled, or the array would hold
				// nulls; each ordinal here equals the constant's position in _values.
				_filter = new Type("Filter", 0, true);
				_businessCard = new Type("BusinessCard", 1, true);
				_peopleSearch = new Type("PeopleSearch", 2);
				_customScope = new Type("CustomScope", 3, true);
				_folderSearch = new Type("FolderSearch", 4);
				_channelSearch = new Type("ChannelSearch", 5);
				_librarySearch = new Type("LibrarySearch", 6);
				_listSearch = new Type("ListSearch", 7);
				_teamSearch = new Type("TeamSearch", 8);
				_siteSearch = new Type("SiteSearch", 9);
				_allTeamsSearch = new Type("AllTeamsSearch", 10);
				_allLocationsSearch = new Type("AllLocationsSearch", 11);
				_globalSiteSearch = new Type("GlobalSiteSearch", 12);
				_gotoLocation = new Type("GotoLocation", 13);
				_outlook = new Type("Outlook", 14);
				_outlookFolder = new Type("OutlookFolder", 15);
				_jjt = new Type("jjt", 16, true);
				_jju = new Type("jju", 17, true);
				_values = new Type[18]
				{
					_filter,
					_businessCard,
					_peopleSearch,
					_customScope,
					_folderSearch,
					_channelSearch,
					_librarySearch,
					_listSearch,
					_teamSearch,
					_siteSearch,
					_allTeamsSearch,
					_allLocationsSearch,
					_globalSiteSearch,
					_gotoLocation,
					_outlook,
					_outlookFolder,
					_jjt,
					_jju
				};
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public string toTitleString()
			{
				// base.toString() gives the constant's name, e.g. "AllTeamsSearch", which
				// Utils.mixedCaseToTitle turns into title text.
				return Utils.mixedCaseToTitle(base.toString());
			}

			public static Type valueOf(string str)
			{
				// Looks the constant up by its exact name, e.g. "GotoLocation"; Java's
				// Enum.valueOf throws IllegalArgumentException for a name that matches no
				// constant.
				return (Type)global::java.lang.Enum.valueOf(typeof(Type), str);
			}
		}

		/// <summary>
		/// Base scope that keeps the Type and gives default answers for every SearchScope member,
		/// with equality fixed by the sealed equals and hashCode.
		/// </summary>
		public abstract class Adapter : global::java.lang.Object, SearchScope
		{
			private Type _type;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public Adapter(Type type)
			{
				_type = type;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public sealed override bool equals(object that)
			{
				// Two scopes are equal when both watermark and menu entry match under
				// JTextUtil.nullEquals; the Type is not compared, so scopes of different kinds
				// with the same texts are equal. hashCode uses the same two values, and both
				// methods are sealed, so subclasses cannot make them disagree.
				if (that is SearchScope && global::com.daltedor.common.JTextUtil.nullEquals(getWatermark(), ((SearchScope)that).getWatermark()) && global::com.daltedor.common.JTextUtil.nullEquals(getMenuEntry(), ((SearchScope)that).getMenuEntry()))
				{
					return true;
				}
				return false;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public sealed override int hashCode()
			{
				return global::com.daltedor.common.JTextUtil.getHashCode(new object[] { getWatermark(), getMenuEntry() });
			}

			public Type getScopeType()
			{
				return _type;
			}

			public virtual void onTextModify(string newText)
			{
			}

			public virtual void onEnter(string text)
			{
			}

			public virtual void onClear()
			{
			}

			public virtual bool onActivated()
			{
				return true;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual string getTooltip()
			{
				// By default the tooltip is the watermark, which is empty here;
				// ConfigurationAdapter overrides both.
				return getWatermark();
			}

			public virtual string getWatermark()
			{
				return "";
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual string getMenuEntry()
			{
				// Defaults to the Type's display name, so scopes of the no-menu-entry kinds get an
				// empty menu entry unless a subclass overrides this.
				return _type.getDisplayName();
			}

			public virtual global::org.eclipse.swt.graphics.Image getImage()
			{
				return null;
			}

			public virtual bool doNotLimitLenght()
			{
				return false;
			}

			public virtual bool isAutoEliipsisEnabled()
			{
				return false;
			}

			/// <summary>
			/// By default auto-completion is on, while auto-ellipsis and the unlimited-length flag
			/// are off.
			/// </summary>
			public virtual bool isAutoCompletionEnabled()
			{
				return true;
			}
		}

		/// <summary>
		/// Adds a stored site configuration; subclasses must supply the target location name and
		/// the custom scope.
		/// </summary>
		public abstract class ConfigurationAdapter : Adapter, DocumentSearch, WithConfiguration, SearchScope
		{
			private readonly ISiteConfiguration _config;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ConfigurationAdapter(ISiteConfiguration config, Type type)
				: base(type)
			{
				_config = config;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override string getTooltip()
			{
				// The tooltip shows the target location name instead of the watermark, so a
				// subclass's getTargetLocationName also drives the tooltip.
				return getTargetLocationName();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override string getWatermark()
			{
				return SideBarMessages.SearchWatermark;
			}

			public virtual ISiteConfiguration getConfiguration()
			{
				return _config;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual IResourceProvider.ISearchProvider searchInstance()
			{
				// Delegates to ResourceProvider.searchInstance with the configuration given at
				// construction.
				return ResourceProvider.searchInstance(_config);
			}

			public abstract string getTargetLocationName();

			public abstract string getCustomScope();
		}
	}
}
