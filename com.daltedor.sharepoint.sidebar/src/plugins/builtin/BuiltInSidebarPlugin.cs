/*
 * Supplies the built-in sidebar table behaviour: it decides which columns show icons or map to
 * attachments, and hands out a label provider, an events handler and a view-item handler. The
 * view-item handler is built once per plugin and returned on every call, while each label provider
 * and events handler is created fresh per request.
 */
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
    public class BuiltInSidebarPlugin : SidebarPlugin.Adapter
    {
        private BuiltinViewItemHandler m_viewItemHadnler;

        private BuiltinSidebarTableLabelProvider m_tableLabelProvider;

        public BuiltInSidebarPlugin()
        {
            this.m_viewItemHadnler = new BuiltinViewItemHandler();
        }

        public override bool isIconColumn(TableVisibleColumn col)
        {
            return BuiltinSidebarTableLabelProvider.isBuiltinIconColumn(col.getName());
        }

        public override bool isMappedToAttachment(TableVisibleColumn col)
        {
            // Ordinal, case-sensitive match on getName(true), so only a column named exactly
            // "Attachments" counts.
            return string.Equals("Attachments", col.getName(true));
        }

        public override ITableLabelProvider createLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer viewer)
        {
            return new BuiltinSidebarTableLabelProvider(model, hrrView, viewer);
        }

        public override SidebarPluginEventsHandler getEventsHandler()
        {
            return new BuiltinEvensHandler();
        }

        public override SidebarPluginViewItemHandler getViewItemHandler()
        {
            return this.m_viewItemHadnler;
        }
    }
}
