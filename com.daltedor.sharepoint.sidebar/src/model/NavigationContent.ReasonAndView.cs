/*
 * Holds nested parts of NavigationContent: the enum of reasons a navigation context changes, a
 * filter that picks which table columns to show for the current location, two background jobs, and
 * NavigationView, which tracks the view state of a location. NavigationView keeps the base view,
 * the user's sort and grouping, a tag filter and the content of pending uploads. initViewAndTags
 * rebuilds that state and ends by building the combined view. Once the combined view exists,
 * getOrderByFields and getGroupBy read from it first.
 */
using System;
using com.daltedor.common.collections;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using java.util;
using Object = java.lang.Object;
using String = java.lang.String;
using ViewItem = com.daltedor.sharepoint.view.ViewItem;
using ikvm.@internal;
namespace com.daltedor.sharepoint.sidebar.model
{
	
	public partial class NavigationContent : Object, SidebarModelChangedListener, com.daltedor.utils.IPropertiesBase
	{
		/// <summary>
		/// Java-style enum whose constants are built in the static constructor with ordinals 0 to
		/// 7, while Login is built by its own initializer with ordinal 8.
		/// </summary>
		public sealed class NavigationContextChangeReason : java.lang.Enum
		{
			
			public static readonly NavigationContextChangeReason NavigationSetTags;
			
			public static readonly NavigationContextChangeReason ChangeVisibleColumns;
			
			public static readonly NavigationContextChangeReason NavigationSetView;
			
			public static readonly NavigationContextChangeReason NavigateToAnyLocation;
			
			public static readonly NavigationContextChangeReason NavigateToAnotherLocation;
			
			public static readonly NavigationContextChangeReason NavigateToSameLocation;
			
			public static readonly NavigationContextChangeReason RefreshNavigationLocation;
			
			public static readonly NavigationContextChangeReason SortNavigationLocation;
			
			/// <summary>
			/// Filled by the static constructor with the constants in ordinal order, so index
			/// equals ordinal; Login is not placed in it.
			/// </summary>
			private static NavigationContextChangeReason[] _values;

			/// <summary>
			/// Change after the user signed in again.
			/// </summary>
			public static readonly NavigationContextChangeReason Login = new NavigationContextChangeReason("Login", 8);

			
			/// <summary>
			/// Returns a clone so callers cannot reorder or overwrite the shared backing array.
			/// </summary>
			public static NavigationContextChangeReason[] values()
			{
				NavigationContextChangeReason[] enumArray = _values;
				return (NavigationContextChangeReason[])enumArray.Clone();
			}
			
			/// <summary>
			/// False only for ChangeVisibleColumns and SortNavigationLocation; every other
			/// constant, Login included, counts as remarkable.
			/// </summary>
			public bool isRemarkable()
			{
				if (this == ChangeVisibleColumns || this == SortNavigationLocation)
				{
					return false;
				}
				return true;
			}
			
			/// <summary>
			/// Delegates to java.lang.Enum.valueOf, so the name must match a constant's name string
			/// exactly, e.g. "NavigationSetView".
			/// </summary>
			public static NavigationContent.NavigationContextChangeReason valueOf(string str)
			{
				return (NavigationContent.NavigationContextChangeReason) java.lang.Enum.valueOf(ClassLiteral<NavigationContent.NavigationContextChangeReason>.Value, str);
			}
			
			static NavigationContextChangeReason()
			{
				NavigationContent.NavigationContextChangeReason.NavigationSetTags = new NavigationContent.NavigationContextChangeReason("NavigationSetTags", 0);
				NavigationContent.NavigationContextChangeReason.ChangeVisibleColumns = new NavigationContent.NavigationContextChangeReason("ChangeVisibleColumns", 1);
				NavigationContent.NavigationContextChangeReason.NavigationSetView = new NavigationContent.NavigationContextChangeReason("NavigationSetView", 2);
				NavigationContent.NavigationContextChangeReason.NavigateToAnyLocation = new NavigationContent.NavigationContextChangeReason("NavigateToAnyLocation", 3);
				NavigationContent.NavigationContextChangeReason.NavigateToAnotherLocation = new NavigationContent.NavigationContextChangeReason("NavigateToAnotherLocation", 4);
				NavigationContent.NavigationContextChangeReason.NavigateToSameLocation = new NavigationContent.NavigationContextChangeReason("NavigateToSameLocation", 5);
				NavigationContent.NavigationContextChangeReason.RefreshNavigationLocation = new NavigationContent.NavigationContextChangeReason("RefreshNavigationLocation", 6);
				NavigationContent.NavigationContextChangeReason.SortNavigationLocation = new NavigationContent.NavigationContextChangeReason("SortNavigationLocation", 7);
				NavigationContent.NavigationContextChangeReason._values = new NavigationContent.NavigationContextChangeReason[]
				{
					NavigationContent.NavigationContextChangeReason.NavigationSetTags,
					NavigationContent.NavigationContextChangeReason.ChangeVisibleColumns,
					NavigationContent.NavigationContextChangeReason.NavigationSetView,
					NavigationContent.NavigationContextChangeReason.NavigateToAnyLocation,
					NavigationContent.NavigationContextChangeReason.NavigateToAnotherLocation,
					NavigationContent.NavigationContextChangeReason.NavigateToSameLocation,
					NavigationContent.NavigationContextChangeReason.RefreshNavigationLocation,
					NavigationContent.NavigationContextChangeReason.SortNavigationLocation
				};
			}
			
			
			/// <summary>
			/// Name and ordinal go to the java.lang.Enum base, which backs name(), ordinal() and
			/// valueOf lookups.
			/// </summary>
			private NavigationContextChangeReason(string str, int i) : base(str, i)
			{
                GC.KeepAlive(this);
            }
		}
		
		public partial class NavigationContentData : Object, INavigationData, com.daltedor.utils.IPropertiesBase
		{
			/// <summary>
			/// Accepts each column name at most once per instance, because accepted names are
			/// remembered; a fresh filter is needed for each new pass over the columns.
			/// </summary>
			internal class ColumnsFilter : Object, com.daltedor.sharepoint.view.ListColumnFilter
			{
				internal Set _acceptedColumns;
				
				internal java.lang.Iterable _siteQueryLibraries;
				
				internal NavigationContent.NavigationContentData _owner;
				
				
				internal ColumnsFilter(NavigationContent.NavigationContentData owner, NavigationContent.NavigationContentData.ColumnsFilter unused) : this(owner)
				{
				}
				
				
				/// <summary>
				/// A null location or content node gives false instead of an exception; otherwise
				/// the node's "site.IsOffline" property decides.
				/// </summary>
				public virtual bool isOfflineSite()
				{
					if (this._owner._curLoc != null && this._owner._curLoc.getContentNode() != null && ((com.daltedor.utils.IPropertiesBase) this._owner._curLoc.getContentNode()).isTrue("site.IsOffline"))
					{
						return true;
					}
					return false;
				}
				
				
				private ColumnsFilter(NavigationContent.NavigationContentData owner)
				{
				    this._owner = owner;
                    this._acceptedColumns = new HashSet();
				}
				
				
				/// <summary>
				/// Names outside the special cases below keep num at 0 and are rejected. Example:
				/// "Path" on a plain, non-recursive folder view is rejected. Under a query it is
				/// accepted once, and a second "Path" is then refused by the duplicate check.
				/// </summary>
				public virtual bool accept(TableVisibleColumn col)
				{

                    // Hidden columns, columns incompatible with the site configuration and unnamed
                    // columns are rejected before any name test.
                    if (!col.getVisible() || !col.isCompatibleWith(this._owner._siteConfiguration) || JTextUtil.IsNullOrEmpty(col.getName()))
					{
						return false;
					}
					string value = col.getName();
					int num = 0;
					if (NavigationContent.isNameColumn(value) || NavigationContent.isTypeIconColumn(value))
					{
						num = 1;
					}
					else if (String.instancehelper_equalsIgnoreCase("Path", value))
					{
						int num2;
						if (!this._owner.isQuery() && !NavigationContent.isRecursiveView(this._owner.getView()))
						{
							num2 = 0;
						}
						else
						{
							num2 = 1;
						}
						num = num2;
					}
					else if (String.instancehelper_equalsIgnoreCase("--LastSync--", value))
					{
						num = (this.isOfflineSite() ? 1 : 0);
					}
					else if (String.instancehelper_equals("--Favorite-Url--", value))
					{
						num = ((!(this._owner._curVirtualLoc is AllFavoritesViewItem)) ? 0 : 1);
					}
					// The duplicate check uses the set's exact string match, so "Path" and "path"
					// are treated as different names even though the tests above ignore case.
					num = ((num != 0 && !this._acceptedColumns.contains(value)) ? 1 : 0);
					if (num != 0)
					{
						this._acceptedColumns.add(value);
					}
					return num != 0;
				}
			}
			
			
			internal partial class SearchEnabledJob : com.daltedor.common.SecondJob
			{
				/// <summary>
				/// Marks search as enabled only when the site exposes a query manager.
				/// </summary>
				protected internal override void run()
				{
					_owner._isSearchEnabled = _owner.getSite().getQueryManager() != null;
				}
			}
			
			
			/// <summary>
			/// Returns its result through the caller's array, whose first slot must exist, so the
			/// caller can read it after the job has run.
			/// </summary>
			internal class ResolveTagsJob : com.daltedor.common.SecondJob
			{
				internal NavigationContent.NavigationContentData _owner;
				
				private ITerm[][] _result;
				
				private LibraryViewFactory _factory;
				
				private string[] _termIds;
				
				
				internal ResolveTagsJob(NavigationContent.NavigationContentData owner, ITerm[][] result, LibraryViewFactory factory, string[] termIds)
				{
					this._owner = owner;
					this._result = result;
					this._factory = factory;
					this._termIds = termIds;
				}
				
				protected internal override void run()
				{
					_result[0] = _factory.getTagsProvider().resolveTermIDs(_termIds);
				}
			}
		}
		
		
		internal partial class NavigationView : Object
		{
			/// <summary>
			/// Shared by every instance because it is static.
			/// </summary>
			private static SortingField _defaultSortingField;
			
			private LibraryView _baseView;
			
			private bool _isDefaultView;
			
			private ITerm[] _tagsFilter;
			
			private SortingField _userOrderBy;
			
			private GroupByInfo _userGroupBy;
			
			/// <summary>
			/// When set, takes priority over the user's sort and grouping in the getters below.
			/// </summary>
			private LibraryView _combinedView;
			
			private ContentNode _newTopLevelFolder;
			
			private bool _inSearchMode;
			
			private bool _isQueryResult;
			
			private NavigationContent.UploadNavigationContent _uploadNavigationContent;
			
			
			/// <summary>
			/// Order of precedence: the combined view's fields, then the item's allowable sort
			/// column for the user's order, otherwise null.
			/// </summary>
			public virtual SortingField[] getOrderByFields(BaseViewItem item)
			{
				if (this._combinedView != null)
				{
					return this._combinedView.getOrderByFields();
				}
				if (item != null)
				{
					return item.getAllowableSortColumn(this._userOrderBy).asArray();
				}
				return null;
			}
			
			
			/// <summary>
			/// Grouping comes only from the combined view; _userGroupBy is not read here.
			/// </summary>
			public virtual GroupByInfo getGroupBy()
			{
				GroupByInfo result;
				if (this._combinedView != null)
				{
					result = this._combinedView.getGroupByInfo();
				}
				else
				{
					result = null;
				}
				return result;
			}
			
			
			public NavigationView()
			{
			}
			
			
			/// <summary>
			/// Concatenates the library id with the base view id, e.g. id "17" and view "V" give
			/// "17V", or only "17" without a base view. Query results and a null library yield
			/// null.
			/// </summary>
			public virtual string getRecentViewId(ContentLibrary lib)
			{
				if (lib == null || this._isQueryResult)
				{
					return null;
				}
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(String.valueOf(((ContentNode)lib).getId()));
				string viewId = (this._baseView == null) ? "" : this._baseView.getId();
				return stringBuilder.append(viewId).toString();
			}
			
			
			public virtual bool isDefaultView()
			{
				return this._isDefaultView;
			}
			
			
			public virtual NavigationContent.UploadNavigationContent getUploadContent()
			{
				return this._uploadNavigationContent;
			}
			
			
			public virtual void clearItemsAddedToView()
			{
				this._uploadNavigationContent = null;
			}
			
			internal static void setBaseViewOf(NavigationContent.NavigationView ncnv, LibraryView lv)
			{
				ncnv._baseView = lv;
			}
			
			
			/// <summary>
			/// When the site is null, clearState runs and nothing else happens.
			/// </summary>
			public virtual void initViewAndTags(NavigationContent.NavigationContentData navData, bool fromSort)
			{
				if (navData.getSite() == null)
				{
					clearState();
					return;
				}
				// The selection is the document if present, else the folder, else the site.
				object selectedNode = ((navData.getDocument() != null) ? (object)navData.getDocument() : ((navData.getFolder() != null) ? (object)navData.getFolder() : (object)navData.getSite()));
				this._isQueryResult = selectedNode is ContentQueryNode;
				// A sort on query results keeps search mode off, so the user's sort is not reset.
				this._inSearchMode = ((this._isQueryResult && !fromSort) ? true : false);
				if (!fromSort)
				{
					object viewNode;
					if (selectedNode is Document)
					{
						// A document is matched against its parent's view rather than its own.
						viewNode = ((ContentNode)(Document)selectedNode).getParent();
					}
					else
					{
						viewNode = selectedNode;
					}
					ContentNode matchViewWith = (ContentNode)viewNode;
					this.matchViewWith(matchViewWith);
				}
				UIConfiguration uiconfiguration = ExtensionsHelper.getConfigurationProvider().getUIConfiguration();
				if (this._inSearchMode)
				{
					this.resetSort();
				}
				else
				{
				// The sort defaults apply only when neither the base view nor the user supplies an
				// order. The UI configuration's key wins over the resource provider's default sort
				// order.
				if ((this._baseView == null || com.daltedor.common.collections.JColl.isNullOrEmpty((object[])this._baseView.getOrderByFields())) && this._userOrderBy == null)
				{
					if (JTextUtil.notEmpty(uiconfiguration.getOrderByKey()))
					{
						this._userOrderBy = new SortingField(uiconfiguration.getOrderByKey(), uiconfiguration.getOrderIsAscending());
					}
					else
					{
						this._userOrderBy = ResourceProvider.instance(navData.getSiteConfiguration()).getDefaultSortOrder();
					}
				}
				}
				// The grouping default from the UI configuration applies only with no base view
				// and no user grouping.
				if (this._baseView == null && this._userGroupBy == null)
				{
					this._userGroupBy = uiconfiguration.getGroupBy();
				}
				ContentNode cNode = (ContentNode)selectedNode;
				this.setCombinedView(cNode, navData);
			}
			
			internal static LibraryView getBaseViewOf(NavigationContent.NavigationView ncnv)
			{
				return ncnv._baseView;
			}
			
			
			/// <summary>
			/// Builds the copy through the constructor that takes an existing view.
			/// </summary>
			public override object clone()
			{
				return new NavigationContent.NavigationView(this);
			}
			
			
			/// <summary>
			/// Clicking the current primary sort field flips its direction and ignores the
			/// ascending argument. Example: primary "Modified" ascending, then orderBy "Modified"
			/// gives descending. Because &amp;&amp; binds tighter than ||, orderBy is compared even
			/// when fieldName is non-null.
			/// </summary>
			public virtual SortingField setOrderBy(string orderBy, string fieldName, bool ascending, BaseViewItem item)
			{
				int num = ascending ? 1 : 0;
				SortingField[] orderByFields = this.getOrderByFields(item);
				if (orderByFields != null && orderByFields.Length > 0)
				{
					if (fieldName != null && String.instancehelper_equals(fieldName, orderByFields[0].fieldName) || String.instancehelper_equals(orderBy, orderByFields[0].fieldName))
					{
						int num2;
						if (orderByFields[0].ascending)
						{
							num2 = 0;
						}
						else
						{
							num2 = 1;
						}
						num = num2;
					}
				}
				return this.setOrderBy(orderBy, num != 0);
			}
			
			internal static void setUserOrderByOf(NavigationContent.NavigationView ncnv, SortingField sf)
			{
				ncnv._userOrderBy = sf;
			}
			
			
			/// <summary>
			/// Upload content is reused only for the same target location; a different target
			/// starts new content and drops the earlier items.
			/// </summary>
			public virtual void addItemsToView(ContentNode[] items, ViewItem targetItem)
			{
				if (this._uploadNavigationContent == null || !this._uploadNavigationContent.inSameLocation(targetItem))
				{
					NavigationContent.UploadNavigationContent uploadNavigationContent = new NavigationContent.UploadNavigationContent(targetItem);
					this._uploadNavigationContent = uploadNavigationContent;
				}
				this._uploadNavigationContent.addItemsToView(items);
			}
			
			
			/// <summary>
			/// An empty array is stored as null. Only a non-empty tag filter discards pending
			/// upload content; clearing the tags keeps it.
			/// </summary>
			public virtual void setTags(ITerm[] tags)
			{
				this._tagsFilter = ((tags != null && tags.Length > 0) ? tags : null);
				if (this._tagsFilter != null)
				{
					this._uploadNavigationContent = null;
				}
			}
			
			
			/// <summary>
			/// A new base view drops the pending top-level folder, is no longer marked default and
			/// resets the sort.
			/// </summary>
			public virtual void setBaseView(LibraryView baseView)
			{
				this._newTopLevelFolder = null;
				this._baseView = baseView;
				this._isDefaultView = false;
				this.resetSort();
			}
		}
	}
}
