/*
 * Holds part of the navigation data for one sidebar location: accessors for the current group,
 * channel, channel folder and configuration change, plus small predicate and background job
 * classes. The helpers choose a site configuration, resolve tag IDs through a child job, find a
 * column's field definition across the libraries of the shown items, and navigate to virtual or
 * real items. All of them read state shared on the enclosing data: view items, location, site
 * configuration and navigation view. matchesPreviousLocation decides whether a fresh navigation
 * repeats an earlier one by comparing locations, paging tokens and upload views.
 */
namespace com.daltedor.sharepoint.sidebar.model
{
	using global::com.daltedor.common;
	using global::com.daltedor.common.collections;
	using global::com.daltedor.contentlibrary;
	using global::com.daltedor.contentlibrary.metadata;
	using global::com.daltedor.contentlibrary.search;
	using global::com.daltedor.settings;
	using global::com.daltedor.sharepoint.sidebar;
	using global::com.daltedor.sharepoint.sidebar.extensions;
	using global::com.daltedor.sharepoint.sidebar.favorites;
	using global::com.daltedor.sharepoint.sidebar.model.content;
	using global::com.daltedor.sharepoint.view;
	using global::com.daltedor.social;
	using global::java.lang;
	using global::java.util;
	using global::org.eclipse.core.runtime;

	using Object = java.lang.Object;

	using com.daltedor.utils;

	public partial class NavigationContent : Object, SidebarModelChangedListener, IPropertiesBase
	{
		public partial class NavigationContentData : Object, INavigationData, IPropertiesBase
		{
			public virtual IOffice365Group getOffice365Group()
			{
				return _curGroup;
			}

			public virtual IOffice365TeamChannel getTeamChannel()
			{
				return _curChannel;
			}

			public virtual Folder getChannelFolder()
			{
				return _curChannelFolder;
			}

			public virtual ISettingsEnum getConfigurationChange()
			{
				return _configurationChange; 
			}

			/// <summary>
			/// Matches field definitions named "_ComplianceTag"; the object overload casts its
			/// argument, so anything other than a FieldDefinition throws InvalidCastException.
			/// </summary>
			internal class ComplianceTagPredicate : Object, Predicate
			{
				public virtual bool evaluate(object obj)
				{
					return evaluate((FieldDefinition)obj);
				}

				public virtual bool evaluate(FieldDefinition fd)
				{
					return fd.hasName("_ComplianceTag");
				}

				internal ComplianceTagPredicate(NavigationContent.NavigationContentData ncncd)
				{
					this._owner = ncncd;
				}

				internal NavigationContent.NavigationContentData _owner;
			}

			/// <summary>
			/// Background job that asks the node's library for its content types, reporting
			/// progress by wrapping the job's monitor in a ProgressMonitorAdapter.
			/// </summary>
			internal class ContentTypesJob : SecondJob
			{
				protected internal override void run()
				{
					_contentNode.getLibrary().getContentTypes((ContentTaskProgress)new ProgressMonitorAdapter(getMonitor()));
				}

				internal ContentTypesJob(NavigationContent.NavigationContentData ncncd, ContentNode cn)
				{
					this._owner = ncncd;
					this._contentNode = cn;
				}

				internal NavigationContent.NavigationContentData _owner;

				private ContentNode _contentNode;
			}
			
			internal partial class SearchEnabledJob : SecondJob
			{
				internal SearchEnabledJob(NavigationContent.NavigationContentData ncncd)
				{
					this._owner = ncncd;
				}

				internal NavigationContent.NavigationContentData _owner;
			}

			/// <summary>
			/// Type fnt goes to the shared all-favorites item and fnu to a freshly built all-groups
			/// item. Any other type navigates nowhere and returns false, so callers can fall back
			/// to other handling.
			/// </summary>
			private bool gotoVirtualFavorite(IFavorite.FavoriteType favType, IProgressMonitor monitor)
			{
				BaseViewItem.VirtualBaseViewItem virtualBaseViewItem = null;
				if (favType == IFavorite.FavoriteType.fnt)
				{
					virtualBaseViewItem = AllFavoritesViewItem.instance;
				}
				else if (favType == IFavorite.FavoriteType.fnu)
				{
					virtualBaseViewItem = new AllOffice365GroupsViewItem();
				}
				if (virtualBaseViewItem != null)
				{
					gotoVirtualItem(virtualBaseViewItem, monitor);
				}
				return virtualBaseViewItem != null;
			}

			private ITerm[] resolveTags(LibraryViewFactory viewFact, string[] tagIDs, IProgressMonitor monitor)
			{
				// One-element holder array, so the child job can hand its result back by writing
				// terms[0].
				ITerm[][] terms = new ITerm[1][];
				if (viewFact == null || viewFact.getTagsProvider() == null || tagIDs == null)
				{
					return null;
				}
				JUIUtil.execChildJob(monitor, new NavigationContent.NavigationContentData.ResolveTagsJob(this, terms, viewFact, tagIDs));

				var result = terms[0];

				// An empty result is turned into null as well, so callers need only a null check;
				// null also comes back when the factory, its tags provider or the IDs are missing.
				return result != null && result.Length > 0 ? result : null;
			}
			
			private ContentLibrary getLibraryForSearchSite()
			{
				// Groups the view items by library and takes the single key that
				// JColl.getSingleElement returns; a null key yields a null library.
				var viewItem = (LibraryItem)JColl.getSingleElement(ViewItem.splitByLibrary(getViewItems(), false).keySet());

				return viewItem == null ? null : viewItem.getLibrary();
			}

			/// <summary>
			/// Keeps the current configuration when its base is in the list and it differs from
			/// that base. When it equals its base, the list entry at the base's index is returned.
			/// For example, with list [A, B] and a current configuration equal to its base B, index
			/// 1 gives B. Otherwise, when BrandingProvider.euz is false, the first entry is used.
			/// An empty list always gives null.
			/// </summary>
			private ISiteConfiguration getNewConfiguration(List siteConfigurations)
			{
				ISiteConfiguration siteConfiguration = null;
				if (siteConfigurations.size() == 0)
				{
					siteConfiguration = null;
				}
				else
				{
					if (getSiteConfiguration() != null)
					{
						int num = indexOf(getSiteConfiguration().getBaseConfiguration(), siteConfigurations);
						if (num != -1)
						{
							if (!getSiteConfiguration().Equals(getSiteConfiguration().getBaseConfiguration()))
							{
								siteConfiguration = getSiteConfiguration();
							}
							else
							{
								siteConfiguration = (ISiteConfiguration)siteConfigurations.get(num);
							}
						}
					}
				}
				if (siteConfiguration == null && BrandingProvider.euz.isFalse(new object[0]) && siteConfigurations.size() > 0)
				{
					siteConfiguration = (ISiteConfiguration)siteConfigurations.get(0);
				}
				return siteConfiguration;
			}
			
			private LibraryView getBaseUploadView()
			{
				return _navigationView.getBaseUploadView();
			}

			internal NavigationView getNavigationView()
			{
				return _navigationView;
			}

			internal void refreshItself(INavigationData sourceData, IProgressMonitor monitor)
			{
				if (this == sourceData)
				{
					return;
				}
				if (sourceData != null)
				{
					fillChildrenFromModel(sourceData);
				}
				else
				{
					// Without source data the children are cleared first; when there is no
					// location they stay empty and nothing is fetched.
					_children = ViewItemsList.Empty;
					if (getLocation() != null)
					{
						fetchChildren(getLocation().getContentNode(), RefreshLevel.ItemsRefresh, monitor);
					}
				}
			}

			internal void gotoItem(ViewItem item, IProgressMonitor monitor)
			{
				// The stronger ItemsAndTempViewRefresh is chosen only when the content cache
				// reports the parent of the item's access URL as invalidated.
				gotoItem(item, monitor, !NavigationContent.getContentCache().isInvalidatedParent(item.getAccessUrl()) ? RefreshLevel.ItemsRefresh : RefreshLevel.ItemsAndTempViewRefresh);
			}

			public virtual bool isTrue(string prop)
			{
				return JTextUtil.isTrue(getString(prop));
			}
			
			/// <summary>
			/// The column's own definition wins. Otherwise each view item's library is tried, first
			/// by field name and then by column name, and the first hit is returned. Items without
			/// a library are skipped, and null is returned when nothing matches.
			/// </summary>
			private FieldDefinition getFirstDefinition(TableVisibleColumn col)
			{
				if (col.getFieldDefinition() != null)
				{
					return col.getFieldDefinition();
				}
				string fieldName = col.getFieldName();
				string name = col.getName();
				global::java.util.Iterator iterator = getViewItems().iterator();
				while (iterator.hasNext())
				{
					ViewItem viewItem = (ViewItem)iterator.next();
					if (viewItem.getLibrary() != null)
					{
						FieldDefinition fieldDefinition = viewItem.getLibrary().getFieldDefinition(fieldName, false);
						if (fieldDefinition != null)
						{
							return fieldDefinition;
						}
						fieldDefinition = viewItem.getLibrary().getFieldDefinition(name, false);
						if (fieldDefinition != null)
						{
							return fieldDefinition;
						}
					}
				}
				return null;
			}

			private bool showSubSites()
			{
				bool show = _siteConfiguration == null || !_siteConfiguration.getSubSitesHidden();
				ContentSite site = getSite();
				// A QuerySite overrides the configuration setting with its own includeSubSites
				// value.
				if (site != null && site is QuerySite)
				{
					show = ((QuerySite)site).includeSubSites();
				}
				return show;
			}

			public virtual bool matchesPreviousLocation(INavigationData otherData, NavigationContextChangeReason reason)
			{
				NavigationContent.getLogger().finer(JTextUtil.format("matchesPreviousLocation started. Reason {0}", new object[]{reason}));
				ViewItem obj = otherData == null ? null : otherData.getLocation();
				ViewItem location = getLocation();
				NavigationContent.getLogger().finer("matchesPreviousLocation test no locations");
				// Navigation failure, a missing location on either side, or unequal locations
				// always mean no match.
				if (isNavigationFailed() || obj == null || location == null || !obj.Equals(location))
				{
					return false;
				}
				NavigationContent.getLogger().finer("matchesPreviousLocation test sort");
				if (reason == NavigationContextChangeReason.SortNavigationLocation)
				{
					// A sort counts as matching only when the current view items carry a non-empty
					// token.
					return JTextUtil.notEmpty(getViewItems().getToken());
				}
				NavigationContent.getLogger().finer("matchesPreviousLocation test no refresh");
				if (reason != NavigationContextChangeReason.RefreshNavigationLocation && reason != NavigationContextChangeReason.NavigateToSameLocation)
				{
					return false;
				}
				// Casts otherData to NavigationContentData, so another INavigationData
				// implementation throws here.
				UploadNavigationContent uploadContent = ((NavigationContentData)otherData)._navigationView.getUploadContent();
				UploadNavigationContent uploadContent2 = _navigationView.getUploadContent();
				// When only the previous data had upload content, its base token stands in for the
				// previous view items' token.
				var previousToken = uploadContent != null && uploadContent2 == null ? uploadContent._baseToken : otherData.getViewItems().getToken();
				var fromToken = getViewItems().getFromToken();
				LibraryView baseUploadView = ((NavigationContentData)otherData).getBaseUploadView();
				LibraryView baseUploadView2 = getBaseUploadView();
				
				// Matches only when the previous token equals the current from-token and both
				// upload views are equal, with visible fields in the same order. For example,
				// equal tokens with both views null give true, while a null token on either side
				// gives false.
				bool matches = previousToken != null && fromToken != null && previousToken.Equals(fromToken) && JTextUtil.nullEquals(baseUploadView, baseUploadView2) && (baseUploadView == null || JColl.equalsWithOrder(baseUploadView.getVisibleFields(), baseUploadView2.getVisibleFields()));
				NavigationContent.getLogger().finer(JTextUtil.format("matchesPreviousLocation={0}", new object[]{Boolean.valueOf(matches)}));
				return matches;
			}
			
			public override string toString()
			{
				// Data without a favorite reports itself as a placeholder; otherwise it shows the
				// favorite followed by the view in parentheses.
				return _favorite == null ? "Dummy Navigation Data" : JTextUtil.format("{0} ({1})", new object[]{_favorite, _navigationView});
			}

			public virtual bool showItemsIndicator()
			{
				// The items indicator is hidden only at the all-favorites location.
				return !isAllFavoritesLocation();
			}
		}
	}
}
