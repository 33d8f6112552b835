/*
 * Collects a value from the resolved Office 365 persistent site configurations and stores the set
 * as a usage setting when the sidebar first starts. A nested sidebar plugin attaches a tree
 * listener to the documents viewer on init. That listener increments a usage counter when an
 * Office365TeamViewItem node is expanded.
 */
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.extensions
{
    public class SiteUsageResolver : ISidebarInitializer.FirstTime
    {
        /// <summary>
        /// A HashSet collapses duplicate values, and the result is its toString form: two sites
        /// sharing a value plus one other give "[x, y]" in no fixed order, and no matches give
        /// "[]".
        /// </summary>
        private string getBuildNumbers()
        {
            var sb = new java.util.HashSet();
            java.util.Collection configurations = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites);
            var it = configurations.iterator();
            while (it.hasNext())
            {
                var siteConfiguration = (ISiteConfiguration)it.next();
                // The cast requires each site configuration to also be an ISyncedItem, and
                // unresolved sites are skipped.
                if (((ISyncedItem)siteConfiguration).isResolved() && ISiteConfiguration.Properties.IsOffice365.isTrue(siteConfiguration))
                {
                    string s = ISiteConfiguration.Properties.fbk.getString(siteConfiguration);
                    // Sites without an fbk value are skipped, so no null enters the set.
                    if (s != null)
                    {
                        sb.add(s);
                    }
                }
            }
            return sb.toString();
        }


        public override void onFirstSidebarStart()
        {
            // Overwrites any earlier SpVersions value with the collected set string.
            UsageConfiguration.SpVersions.setValue(getBuildNumbers());
        }

        public class UsageSidebarPlugin : SidebarTableEventsHandler.Adapter
        {
            /// <summary>
            /// The cast requires the viewer to be an AbstractTreeViewer, and each onInit call adds
            /// another listener.
            /// </summary>
            public override void onInit(SidebarModel model, bool hrrView, DocumentsViewer viewer)
            {
                ((AbstractTreeViewer)viewer).addTreeListener(new UsageTreeListener(this));
            }

            internal class UsageTreeListener : java.lang.Object, ITreeViewerListener
            {
                public void treeExpanded(TreeExpansionEvent @event)
                {
                    if (@event.getElement() is Office365TeamViewItem)
                    {
                        UsageConfiguration.Increment(UsageInfo.ExpandTeam);
                    }
                }

                internal UsageSidebarPlugin this_0;

                public UsageTreeListener(UsageSidebarPlugin this_0)
                {
                    this.this_0 = this_0;
                }

                /// <summary>
                /// Collapsing a node is not counted.
                /// </summary>
                public void treeCollapsed(TreeExpansionEvent @event)
                {
                }

            }

        }
    }
}
