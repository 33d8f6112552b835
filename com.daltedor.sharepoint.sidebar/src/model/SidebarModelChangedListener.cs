/*
 * Callbacks for sidebar model changes: navigation context changes with a reason, site
 * configuration selection changes and visible column configuration changes.
 */
using com.daltedor.sharepoint.sidebar.extensions;


namespace com.daltedor.sharepoint.sidebar.model
{
    public interface SidebarModelChangedListener
    {
        void navigationContextChanged(INavigationData ind, NavigationContent.NavigationContextChangeReason ncnccr);

        void siteConfigurationSelectionChanged(ISiteConfiguration isc1, ISiteConfiguration isc2);

        void visibleColumnsConfigurationChanged();

        /// <summary>
        /// Empty virtual bodies let a subclass override only the callbacks it needs.
        /// </summary>
        public abstract class Adapter : SidebarModelChangedListener
        {
            public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
            {
            }
            /// <summary>
            /// The Adapter names the first argument the new site and the second the old one.
            /// </summary>
            public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
            {
            }
            public virtual void visibleColumnsConfigurationChanged()
            {
            }
        }
    }
}
