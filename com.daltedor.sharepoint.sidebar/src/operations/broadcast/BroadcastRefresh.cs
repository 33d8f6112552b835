/*
 * Refreshes the sidebar's navigation content, handing it a stored navigation data entry that
 * matches what the model currently shows. Stored entries build up in a list: the constructor's
 * argument, plus a copy of the current data whenever execute finds no match. exactMatch decides
 * matches: both entries must be non-query data with equal site configuration and location, then
 * views are compared.
 */
using System.Collections.Generic;

using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.broadcast;
using com.daltedor.sharepoint.sidebar.model;

using org.eclipse.core.runtime;

namespace com.daltedor.sharepoint.sidebar.operations.broadcast
{
    public class BroadcastRefresh: IBroadcastOperation
    {
        /// <summary>
        /// Entries are only ever added, and null is never stored; lookups return the first match in
        /// insertion order.
        /// </summary>
        private List<INavigationData> _sourceDataByConfig;

        public BroadcastRefresh(INavigationData sourceData)
        {
            _sourceDataByConfig = new List<INavigationData>();
            registerSourceData(sourceData);
        }

        private void registerSourceData(INavigationData sourceData)
        {
            if (sourceData != null)
            {
                _sourceDataByConfig.Add(sourceData);
            }
        }

        private INavigationData getSourceData(SidebarModel model)
        {
            // Find returns null when nothing matches, and execute uses that null to decide whether
            // to store a copy.
            return _sourceDataByConfig.Find(delegate(INavigationData data)
            {
                return exactMatch(data, model.getNavigationContent().getNavigationData(), true);
            });
        }

        public static bool exactMatch(INavigationData data1, INavigationData data2, bool relaxForRecent)
        {
            bool subViewsRelax = relaxForRecent;
            // Query data never matches, so a query is never paired with a stored entry.
            if (data1 == null || data1.isQuery() || data2 == null || data2.isQuery() || data1.getLocation() == null || data2.getLocation() == null)
            {
                return false;
            }
            if (!data1.getSiteConfiguration().Equals(data2.getSiteConfiguration()) || !data1.getLocation().Equals(data2.getLocation()))
            {
                return false;
            }
            // When relaxed, two views that are equal as recent-items views (built with the
            // configured page size) count as a match even if their own queries differ; otherwise
            // the check falls through to the query comparison.
            if (subViewsRelax && data1.getLibrary() != null && data1.getLibrary().getViewFactory() != null)
            {
                LibraryView view1 = data1.getLibrary().getViewFactory().createRecentItemsView(data1.getView(),
                        ViewConfiguration.ViewPageSize.getInt());
                LibraryView view2 = data2.getLibrary().getViewFactory().createRecentItemsView(data2.getView(),
                        ViewConfiguration.ViewPageSize.getInt());
                if (JTextUtil.nullEquals(view1, view2))
                {
                    return true;
                }
            }
            return hasSameQuery(data1.getView(), data2.getView());
        }

        private static bool hasSameQuery(LibraryView view1, LibraryView view2)
        {
            if (view1 != null)
            {
                return view1.hasSameQuery(view2, false);
            }
            else if (view2 != null)
            {
                return view2.hasSameQuery(view1, false);
            }
            // Two null views count as the same query.
            return true;
        }

        public virtual void execute(SidebarModel model)
        {
            INavigationData source = getSourceData(model);            
            // source may be null here; the refresh runs without progress reporting.
            model.getNavigationContent().refreshItself(source, new NullProgressMonitor());
            if (source == null)
            {
                NavigationContent.NavigationContentData data = model.getNavigationContent().getNavigationDataCopy();
                // The cast yields null when the copy isn't an INavigationData, and
                // registerSourceData then skips it.
                registerSourceData(data as INavigationData);
            }
        }
    }
}
