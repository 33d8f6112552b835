/*
 * Holds plain data types passed between social and content queries. PrincipalData identifies a
 * user or group, and two of them compare equal by account name alone. PageArguments carries the
 * paging request fixed at construction and collects result totals and a next-page URL afterwards;
 * max picks the more advanced of two page states. QueryArguments names a list and view, optional
 * tag and matched search terms and method IDs, plus mutable user, time and extra string arguments.
 * CacheArguments, SearchMethod, Tag and the access-result types are small value holders.
 */
using System;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using System.Collections.Generic;
namespace com.daltedor.social {
	/// <summary>
	/// Public mutable fields; identity is defined only by AccountName.
	/// </summary>
	public class PrincipalData {
		public String AccountName;
		public String DisplayName;
		public String Email;
		public int PrincipalType;

		/// <summary>
		/// Two principals are equal when both account names are null or they match ignoring case,
		/// so "ABC" equals "abc"; display name, email and type are ignored.
		/// </summary>
		public override bool Equals(object obj) {
			PrincipalData pd = obj as PrincipalData;
			if (pd == null) {
				return false;
			}
			return AccountName !=
				null
				? pd.AccountName != null &&
				  CultureUtils.EqualsIgnoreCase
					  (AccountName, pd.AccountName)
				: pd.AccountName == null;
		}

		/// <summary>
		/// Hashes the account name ignoring case ordinally; a null account name hashes to -1, so
		/// all principals without one share a bucket.
		/// </summary>
		public override int GetHashCode() {
			return AccountName != null
				? StringComparer.
					OrdinalIgnoreCase.
					GetHashCode(
						AccountName)
				: -1;
		}
	}

	/// <summary>
	/// Immutable result of an access check: anonymous-access flag, URL and per-user permissions.
	/// </summary>
	public class AccessResult {
		public readonly bool
			hasAnonymousAccess;
		public readonly string
			url;
		public readonly UserAccess[]
			permissions;

		public AccessResult(bool anonAccess, string url, UserAccess[] perms)
			: base() {
			this.url = url;
			this.hasAnonymousAccess =
				anonAccess;
			this.permissions = perms;
		}
	}

	/// <summary>
	/// Immutable pair of a login name and whether that user can open the item.
	/// </summary>
	public class UserAccess {
		public readonly string
			loginName;
		public readonly bool
			canOpen;

		public UserAccess(bool canOpen, string loginName)
			: base() {
			this.canOpen = canOpen;
			this.loginName = loginName;
		}
	}


	/// <summary>
	/// Mutable bag of identifiers and extra parameters for an operation.
	/// </summary>
	public class OperationArguments {
		public String listId;
		public String path;
		public String entryId;
		public String[] extraParams;
		public IViewDescriptor view;
	}

	#region Arguments

	/// <summary>
	/// The request side (start index, page size, sort) is fixed at construction; the result side
	/// (totals, next page URL, props) is filled in through setters, with -1 meaning not yet known.
	/// </summary>
	public class PageArguments {
		private readonly int
			_pageStartIndex;

		private readonly int
			_pageSize;

		private int
			_totalResultsCount =
				-1;

		private int
			_feedEntriesCount =
				-1;

		private long
			_totalSize =
				-1;

		private long
			_totalRemovedSize =
				-1;

		public readonly IProperties
			props =
				new PropertyBag();

		private string
			_nextPageUrl;

		private readonly string
			_sortExpression;

		private readonly bool
			_ascending;

		/// <summary>
		/// Only this constructor sets sorting; the two-argument one leaves the sort expression null
		/// and ascending false.
		/// </summary>
		public PageArguments(int startRowIndex, int maximunRows, string sortExpression, bool ascending)
			: this(
				startRowIndex,
				maximunRows) {
			_sortExpression =
				sortExpression;
			_ascending = ascending;
		}

		public PageArguments(int startRowIndex, int maximunRows) {
			this._pageStartIndex =
				startRowIndex;
			this._pageSize =
				maximunRows;
		}

		/// <summary>
		/// Sort expression according to list field display name (taken from the view fields)
		/// </summary>
		public string getSortExpression() {
			return _sortExpression;
		}

		/// <summary>
		/// Sort direction
		/// </summary>
		public bool getAscending() {
			return _ascending;
		}

		public int getPageSize() {
			return _pageSize;
		}

		public int getPageStartIndex() {
			return _pageStartIndex;
		}

		public int getTotalResultsCount() {
			return
				_totalResultsCount;
		}

		public void setTotalResultsCount(int totalRowCount) {
			_totalResultsCount =
				totalRowCount;
		}

		/// <summary>
		/// Falls back to the total results count while the feed count is still -1; for example,
		/// feed -1 and total 40 return 40.
		/// </summary>
		public int getFeedEntriesCount() {
			return
				_feedEntriesCount != -1
				? _feedEntriesCount
				: _totalResultsCount;
		}

		public void setFeedEntriesCount(int feedEntriesCount) {
			_feedEntriesCount =
				feedEntriesCount;
		}

		public long getTotalSize() {
			return _totalSize;

		}

		public void setTotalSize(long totalRowCount) {
			_totalSize =
				totalRowCount;
		}

		public long getTotalRemovedSize() {
			return
				_totalRemovedSize;
		}

		public void setTotalRemovedSize(long totalRowCount) {
			_totalRemovedSize =
				totalRowCount;
		}

		public string getNextPageUrl() {
			return _nextPageUrl;
		}

		public void setNextPageUrl(
			string
				nextPage) {
			_nextPageUrl =
				nextPage;
		}

		/// <summary>
		/// Returns whichever non-null argument is given when the other is null. Without two stamps,
		/// the higher start index wins and equal indexes return p2; for example, 20 against 40
		/// returns p2.
		/// </summary>
		public static PageArguments max(PageArguments p1, PageArguments p2) {
			if (p1 == null) {
				return p2;
			}
			if (p2 == null) {
				return p1;
			}
			var ts1 =            p1.props.getString("updatedStamp");
			var ts2 =            p2.props.getString("updatedStamp");
			// When both carry an "updatedStamp", they are compared ordinally. p1 is returned only
			// when its stamp sorts strictly after p2's, so equal stamps yield p2.
			if (ts1 != null && ts2 != null) {
				if (StringComparer
					    .Ordinal.
					    Compare(ts1, ts2) >
				    0) {
					return p1;
				} else {
					return p2;
				}
			} else if (p1._pageStartIndex > p2._pageStartIndex) {
				return p1;
			} else {
				return p2;
			}
		}
	}

	/// <summary>
	/// The list, view, tag and search arrays are fixed at construction; view, user, since time and
	/// extra arguments can be changed afterwards.
	/// </summary>
	public class QueryArguments {
		public CacheArguments
			cacheArguments =
				new CacheArguments();

		private readonly string
			_tag;

		private readonly string[]
			_searchTerms;

		private readonly string[]
			_searchMethodIds;

		private readonly string
			_viewId;

		private readonly string
			_listId;

		private IViewDescriptor
			_view;

		private string
			_userId;

		private string _userEmail;

		private string
			_sinceTime;

		private readonly Dictionary<
			string, string> _extraArgs;

		/// <summary>
		/// Null term or method arrays become empty, and both must then have the same length; for
		/// example, two terms with one method ID throw ArgumentException.
		/// </summary>
		public QueryArguments(string listId, string viewId
			, string tag, string[] searchTerms, string[] searchMethodIds) {

			searchTerms =
				searchTerms ?? new String[0];
			searchMethodIds =
				searchMethodIds ??
				new String[0];
			if (searchTerms.Length !=
				searchMethodIds.Length) {
				throw new System.ArgumentException(
					"Search terms should be the same size as search method ids"
				);
			}
			this._listId = listId;
			this._viewId = viewId;
			this._extraArgs = new Dictionary<string,
				string>();
			this._tag = tag;
			this._searchTerms =
				searchTerms;
			this._searchMethodIds =
				searchMethodIds;
		}

		public QueryArguments(string listId, string viewId) : this(listId, viewId, null) {
		}

        public QueryArguments(string listId, string viewId, string tag) : this(listId, viewId, tag, null, null) {
			
		}


		public string getTag() {
			return _tag;
		}

		/// <summary>
		/// Returns a term only when exactly one exists; zero or several give null.
		/// </summary>
		public string getSearchTerm() {
			return _searchTerms.Length == 1
				? _searchTerms[0]
				: null;
		}

		public string[] getSearchTerms() {
			return _searchTerms;
		}

		public string getSearchMethodId() {
			return
				_searchMethodIds.Length == 1
				? _searchMethodIds[0]
				: null;
		}

		public string[]
			getSearchMethodIds() {
			return _searchMethodIds;
		}

		public string getListId() {
			return
				_listId;
		}

		public IViewDescriptor getView() {
			return _view;
		}

		public void setView(IViewDescriptor view) {
			this._view = view;
		}

		public string getViewId() {
			return _viewId;
		}

		/// <summary>
		/// A missing key and a key stored with a null value both return null, so hasExtraArgs
		/// cannot tell them apart.
		/// </summary>
		public string getExtraArgs(string key) {
			return
				_extraArgs.ContainsKey(key)
				? _extraArgs[key]
				: null;
		}

		public void setExtraArgs(string key, string value) {
			_extraArgs
				[key] =
				value;
		}

		public bool
			hasExtraArgs(string key) {
			return
				getExtraArgs(key) !=
				null;
		}

		/// <summary>
		/// Copies every source entry into this instance, overwriting matching keys and keeping the
		/// rest; a null source changes nothing.
		/// </summary>
		public void copyExtraArgs(QueryArguments sourceArgs) {
			if (sourceArgs != null) {
				foreach (
					var key_Value in
					sourceArgs._extraArgs) {
					setExtraArgs(
						key_Value
							.Key,
						key_Value
							.Value);
				}
			}
		}


		public void setUserId(string userId) {
			this._userId = userId;
		}

		public string getUserId() {
			return _userId;
		}

		public void setUserEmail(string userEmail) {
			this._userEmail =
				userEmail;
		}

		public string getUserEmail() {
			return _userEmail;
		}

		/// <summary>
		/// Since in RFC 3339 format.
		/// Forinstance "1970-01-01T00:00:00Z"
		/// </summary>
		public string getSince() {
			return _sinceTime;
		}

		/// <summary>
		/// Seets the minimum time stamp in RFC 3339 format.
		/// </summary>
		public void
			setSince(string time) {
			this._sinceTime = time;
		}
	}

	public class CacheArguments {
		public const int
			ForceAsyncUpdate =
				-1;

		public const int
			IfCacheHitAsyncUpdate =
				-2;

		public const int
			DontAsyncUpdate = -3;

		public int
			cacheDurationMinutes;

		public bool
			tryReadFromCache;

		public bool
			allowReadFromNetwork;

		public bool
			allowUpdateCache;

		public bool deleteCacheItem;

		public int asyncUpdateCache;

		/// <summary>
		/// By default only network reads are allowed, with no cache read, no cache update and a
		/// duration of 0.
		/// </summary>
		public CacheArguments()
			: base() {
			this.allowReadFromNetwork =
				true;
		}

		/// <summary>
		/// Turns on cache reads and cache updates with the given duration, on top of the network
		/// reads the default constructor allows.
		/// </summary>
		public CacheArguments(int cacheDurationMinutesP)
			: this() {
			this.cacheDurationMinutes =
				cacheDurationMinutesP;
			this.tryReadFromCache =
				true;
			this.allowReadFromNetwork =
				true;
			this.allowUpdateCache =
				true;
		}
	}

	#endregion

	#region Search

	public class SearchMethod :
		IIconDescriptor {
		private readonly string
			_id;

		private readonly string
			_name;

		private readonly string
			_iconLookup;

		/// <summary>
		/// Defaults the icon lookup to "iconUrlByDescriptorId".
		/// </summary>
		public SearchMethod(string id, string name)
			: this(id,
				name,
				"iconUrlByDescriptorId") {
		}

		public SearchMethod(string id, string name, string iconLookup) {
			this._id = id;
			this._name = name;
			this._iconLookup =
				iconLookup;
		}

		public string getName() {
			return
				_name;
		}

		public string getId() {
			return _id;
		}

		/// <summary>
		/// Virtual, so a subclass may compute the lookup instead of returning the stored value.
		/// </summary>
		public virtual string
			getIconLookup() {
			return
				_iconLookup;
		}
	}

	#endregion

	#region Tags

	/// <summary>
	/// Immutable tag name with an integer weight.
	/// </summary>
	public class Tag {
		private readonly string _name;

		private readonly int _weight;

		public Tag(string name, int weight) {
			this._name = name;
			this._weight = weight;
		}

		public string getName() {
			return _name;
		}

		public int getWeight() {
			return _weight;
		}
	}
}

#endregion
