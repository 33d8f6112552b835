/*
 * Refresh operation that first runs the normal navigation of BaseNavigateOperation. If that
 * navigation failed, it retries at schema level; otherwise it re-announces the current navigation
 * context to model listeners.
 */
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.operations
{
    [SourceFile("OfflineRefreshOperation.java")]
    public class OfflineRefreshOperation : BaseNavigateOperation
    {
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

        /// <summary>
        /// Takes its name from the sidebar's current site configuration at construction time, not
        /// when the operation runs.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            139,
            98,
            118
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OfflineRefreshOperation(SideBarViewPart sidebar)
            : base(BaseNavigateOperation.getDefaultName(sidebar.getCurrentSiteConfiguration()), sidebar, 0)
        {
        }

        [Throws(new string[] { "java.lang.Throwable" })]
        [LineNumberTable(new byte[]
        {
            159,
            138,
            130,
            103,
            115,
            184,
            159,
            10
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void run()
        {
            base.run();
            // The failure flag is checked after base.run, so it reflects the navigation that was
            // just attempted.
            if (_sidebar.getNavigationContent().isNavigationFailed())
            {
                _sidebar.getNavigationContent().refresh(RefreshLevel.SchemaRefresh);
            }
            else
            {
                // On success the current navigation data is fired again with reason
                // RefreshNavigationLocation, so model listeners receive it once more, marked as a
                // location refresh.
                _sidebar.getModel().fireNavigationContextChanged(_sidebar.getNavigationContent().getNavigationData(), false,
                                                                        NavigationContent.NavigationContextChangeReason.
                                                                            RefreshNavigationLocation);
            }
        }
    }
}
