/*
 * Supplies the text, icon and tooltip for each element of the sidebar tree by checking the
 * element's type in a fixed order: site configuration first, then view item, then an
 * IWorkbenchAdapter lookup for anything else. Text and tooltip fall back to the adapter's label,
 * but images have no such fallback. View item names and tooltips pass through removeSpecialMarks
 * before display, while site names and URLs are shown unchanged. Tooltip colours follow the system
 * list colours. The class holds no state and keeps no listeners, so each call depends only on its
 * element.
 */
namespace com.daltedor.sharepoint.sidebar.model {
    /// <summary>
    /// Supplies text, icons and tooltips for the sidebar tree: site configurations, view items, and
    /// any other element through its IWorkbenchAdapter.
    /// </summary>
    public class SidebarTreeLabelProvider : global::org.eclipse.jface.viewers.ColumnLabelProvider {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(20)]
        public SidebarTreeLabelProvider() {
            return ;
        }
        
        /// <summary>
        /// Drops a single leading special-mark character; an empty name is returned as is.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 125, 98, 119, 107})]
        private global::System.String removeSpecialMarks(global::System.String name) {
            // The empty check comes first so that charAt(0) is never called on an empty string.
            // Only one mark is removed, so a name that starts with two marks keeps the second one.
            if (!global::java.lang.String.instancehelper_isEmpty(name) && global::com.daltedor.common.JTextUtil.isSpecialMark(global::java.lang.String.instancehelper_charAt(name, 0))) {
                return global::java.lang.String.instancehelper_substring(name, 1);
            }
            return name;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(24)]
        public override global::org.eclipse.swt.graphics.Color getToolTipBackgroundColor(global::System.Object element) {
            // Using the list background makes the tooltip blend with the tree it pops up over.
            return global::com.daltedor.common.JUIUtil.getSystemColor(org.eclipse.swt.SWT.COLOR_LIST_BACKGROUND);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(29)]
        public override global::org.eclipse.swt.graphics.Color getToolTipForegroundColor(global::System.Object element) {
            // This pairs with the list background colour so that tooltip text keeps the same
            // contrast as the tree rows.
            return global::com.daltedor.common.JUIUtil.getSystemColor(org.eclipse.swt.SWT.COLOR_LIST_FOREGROUND);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 134, 130, 105, 104,
                    149, 105, 116})]
        public override global::org.eclipse.swt.graphics.Image getImage(global::System.Object element) {
            // Site configurations take their icon from the resource provider for that
            // configuration, not from a view item.
            if (element is global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration) {
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration iSiteConfiguration = (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)element;
                // The icon comes from the resource provider instance chosen for this configuration
                // and is requested with the same General image type used for view items.
                return global::com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance(iSiteConfiguration).getSiteIcon(iSiteConfiguration, global::com.daltedor.common.ImgType.General);
            }
            // This is checked after the site branch, so an element that is both a site
            // configuration and a view item gets the site icon.
            if (element is global::com.daltedor.sharepoint.view.BaseViewItem) {
                return ((global::com.daltedor.sharepoint.view.BaseViewItem)element).getImage(global::com.daltedor.common.ImgType.General);
            }
            // Elements that match neither type are shown without an icon, even when getText finds
            // a label for them through an adapter.
            return null;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 131, 98, 105, 111,
                    105, 117, 119, 100, 107})]
        public override global::System.String getText(global::System.Object element) {
            if (element is global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration) {
                // The friendly name is returned as is, without mark removal, because only view
                // item names go through removeSpecialMarks.
                return ((global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)element).getFriendlyName();
            }
            if (element is global::com.daltedor.sharepoint.view.BaseViewItem) {
                // For example, a view item name made of a special mark followed by "Reports" is
                // shown as "Reports".
                return removeSpecialMarks(((global::com.daltedor.sharepoint.view.BaseViewItem)element).getName());
            }
            // Fallback for elements that are neither sites nor view items; null when no adapter is
            // registered.
            global::org.eclipse.ui.model.IWorkbenchAdapter iWorkbenchAdapter = (global::org.eclipse.ui.model.IWorkbenchAdapter)(object)global::org.eclipse.core.runtime.Platform.getAdapterManager().getAdapter(element, global::ikvm.@internal.ClassLiteral<global::org.eclipse.ui.model.IWorkbenchAdapter>.Value);
            if ((global::System.Object)iWorkbenchAdapter != null) {
                // The adapter supplies the label for elements that are neither site configurations
                // nor view items.
                return iWorkbenchAdapter.getLabel(element);
            }
            // A null here means the element has no label from any of the three sources.
            return null;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 128, 98, 105, 111,
                    105, 117, 119, 100, 107})]
        public override global::System.String getToolTipText(global::System.Object element) {
            // A site's tooltip is its URL, not its friendly name.
            if (element is global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration) {
                // Sites are checked first, so a site configuration never reaches the adapter
                // lookup below.
                return ((global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)element).getSiteUrl();
            }
            if (element is global::com.daltedor.sharepoint.view.BaseViewItem) {
                // Tooltips are stripped in the same way as names, so a leading mark never shows in
                // either.
                return removeSpecialMarks(((global::com.daltedor.sharepoint.view.BaseViewItem)element).getToolTipText());
            }
            // Fallback tooltip is the adapter's label, the same text getText shows.
            global::org.eclipse.ui.model.IWorkbenchAdapter iWorkbenchAdapter = (global::org.eclipse.ui.model.IWorkbenchAdapter)(object)global::org.eclipse.core.runtime.Platform.getAdapterManager().getAdapter(element, global::ikvm.@internal.ClassLiteral<global::org.eclipse.ui.model.IWorkbenchAdapter>.Value);
            if ((global::System.Object)iWorkbenchAdapter != null) {
                return iWorkbenchAdapter.getLabel(element);
            }
            // With no adapter, no tooltip text is supplied for the element.
            return null;
        }
        
        /// <summary>
        /// Listeners are not stored, so this provider never notifies anyone of label changes.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(76)]
        public override void addListener(global::org.eclipse.jface.viewers.ILabelProviderListener _) {
        }
        
        /// <summary>
        /// There is nothing to release, because images and colours come from providers and system
        /// colours that this class does not create.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(80)]
        public override void dispose() {
        }
        
        /// <summary>
        /// No property change ever forces a label update, so callers must refresh elements
        /// themselves.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(84)]
        public override global::System.Boolean isLabelProperty(global::System.Object _, global::System.String __) {
            return false;
        }
        
        /// <summary>
        /// This is a no-op like addListener, since no listener list exists to remove from.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(89)]
        public override void removeListener(global::org.eclipse.jface.viewers.ILabelProviderListener _) {
        }
    }
}
