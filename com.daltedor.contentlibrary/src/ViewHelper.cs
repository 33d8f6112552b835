/*
 * Supplies the shared types around library views: an enum-like set of change refresh kinds, an
 * exception for unsupported views, an abstract base that views extend, property-name constants, a
 * helper that looks for an item counter column, and holders for grouping settings and change
 * batches. LibraryViewAdapter leaves identity, fields, sorting, grouping and change queries to
 * subclasses, and gives default answers for properties, access URLs and filtering.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;

using com.daltedor.contentlibrary.sharepoint;


namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Enum-like type: because the constructor is private, the four static instances below are the
    /// only values.
    /// </summary>
    [Serializable]
    public class ChangeRefreshType : BaseHarmonyEnum<ChangeRefreshType>
    {
        private ChangeRefreshType(string name) : base(name) { }
        public static readonly ChangeRefreshType None = new ChangeRefreshType("None");
        public static readonly ChangeRefreshType NextPage = new ChangeRefreshType("NextPage");
        public static readonly ChangeRefreshType Refresh = new ChangeRefreshType("Refresh");
		public static readonly ChangeRefreshType MaxItemsFetch = new ChangeRefreshType("MaxItemsFetch");
    }

    /// <summary>
    /// Derives from NotSupportedException, so handlers that catch NotSupportedException also catch
    /// this.
    /// </summary>
    public class ViewIsNotSupportedException : NotSupportedException
    {
        public ViewIsNotSupportedException(string message) : base(message) { }


        public ViewIsNotSupportedException(string message, Exception cause) : base(message, cause) { }
	}

    /// <summary>
    /// Base for view implementations; subclasses must implement the abstract queries and may
    /// override getString, getAccessUrl and applyFilter.
    /// </summary>
    public abstract class LibraryViewAdapter : LibraryView, IPropertiesBase
    {
        public abstract string getId();
        public abstract string getDisplayName();
		public abstract FieldDefinition[] getVisibleFields();

        public abstract bool isCompatibleWith(Folder location);
        public abstract bool hasSameQuery(LibraryView other, bool queryFilterOnly);

        public abstract SortingField[] getOrderByFields();
        public abstract GroupByInfo getGroupByInfo();

        public abstract ListModifications getLastModifications(Folder folder, int maxNum, String token, int rangeInDays, bool recursive);
        public abstract ContentChanges getChanges(Folder parent, String token, string[] invalidatedIds, ChangeRefreshType refresh, com.daltedor.social.QueryArguments args);

        //IPropertiesBase - stuff methods with no implementation. Should be overridden in inheritors implementaions

		#region IPropertiesBase Members

	    public bool isTrue(string propertyName) {
		    // Flags are derived from getString, so overriding getString alone also changes what
		    // isTrue answers.
		    return Utils.IsTrue(getString(propertyName));
	    }

	    /// <summary>
	    /// By default there is no value for any property name.
	    /// </summary>
	    public virtual string getString(string propertyName) {
		    return null;
	    }

	    #endregion

	    /// <summary>
	    /// By default the view uses the folder's own URL; folder must be non-null.
	    /// </summary>
	    public virtual String getAccessUrl(Folder folder) {
		    return folder.getAccessUrl();
	    }

		public virtual LibraryView applyFilter(LibraryViewFilter filter) {
			// Returns this view when the filter accepts it and null otherwise, so callers must
			// handle null.
			return filter.isFilteredIn(this) ? this : null;
		}
	}

	/// <summary>
	/// Every key starts with Prefix; for example IsPersonalView is "library.view.IsPersonalView".
	/// </summary>
	public class LibraryViewProperties {
		public const string Prefix = "library.view.";
		public const string IsPersonalView = Prefix + "IsPersonalView";
		public const string IsMyCheckedOutView = Prefix + "IsMyCheckedOutView";
		public const string IsRecursiveView = Prefix + "IsRecursiveView";
		public const string IsVirtualView = Prefix + "IsVirtualView";
		public const string IsRecentItemsView = Prefix + "IsRecentItemsView";
		public const string HasAccessUrl = Prefix + "HasAccessUrl";
		public const string HasAbsoluteRowLimit = Prefix + "HasAbsoluteRowLimit";

		public const string QueryFilter = Prefix + "QueryFilter";
		public const string ContentTypeId = Prefix + "ContentTypeId";
		public const string ViewScope = Prefix + "ViewScope";
	}

	public static class ViewHelper {
		/// <summary>
		/// Returns false for a null view or one with no visible fields; otherwise returns true when
		/// any visible field passes SPLibraryBase.isFieldItemCounter.
		/// </summary>
		public static bool ContainsItemCounterField(LibraryView view) {
			if (view == null) return false;
			var fieldDefinitions = view.getVisibleFields();
			if(fieldDefinitions.isEmptyOrNull()) return false;
			return Array.Find(fieldDefinitions, SPLibraryBase.isFieldItemCounter) != null;
		}
	}

    #region GroupByInfo class

    /// <summary>
    /// Mutable holder for the fields to group by, the collapsed flag and the group limit, with no
    /// checks on their values.
    /// </summary>
    public class GroupByInfo
    {
        public SortingField[] groupByFields;
        public bool bCollapsed;
        public int  groupLimit;
    }

    #endregion GroupByInfo class

    #region ListModifications class

    /// <summary>
    /// Immutable result of getLastModifications, holding the changes found, the token returned by
    /// getNextToken and the day range.
    /// </summary>
    public class ListModifications
    {
        private readonly DocumentChange[] _changes;
        private readonly string _token;
        private readonly int _rangeInDays;

        public ListModifications(DocumentChange[] changes, String token, int rangeInDays)
        {
            _changes = changes;
            _token = token;
            _rangeInDays = rangeInDays;
        }

        public DocumentChange[] getChanges()
        {
            return _changes;
        }

        public String getNextToken()
        {
            return _token;
        }

        public int getRangeInDays()
        {
            return _rangeInDays;
        }
    }
	#endregion
}
