/*
 * Turns URL-typed columns of a sidebar document tree into clickable links whose tooltip is the
 * URL. onInit records the tree, listens for its disposal and maps each URL column to its field
 * definition. After each render that finds URL columns, a fresh HyperlinkCellLinkProvider replaces
 * the old one. The tooltip and the provider's enable and click logic all resolve a cell through
 * getValueForCell, which reads the row's ViewItem metadata.
 */
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.contentlibrary.metadata;
using java.util;
using org.eclipse.swt.events;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
    public class HyperlinkTableEventsHandler : SidebarTableEventsHandler.Adapter, DisposeListener
    {
        private SidebarModel _model;
        private Tree _tree;
        private Map _hyperlinkColumns;
        private TreeCellLinkProvider _linkProvider;

        /// <summary>
        /// Keys are column positions in tree.getColumns(), boxed as java.lang.Integer so
        /// getValueForCell can look them up with the same boxing; e.g. for columns [Name, Link,
        /// Modified] where only Link has a URLFieldDefinition, the map is {1 → Link's definition}.
        /// </summary>
        public virtual Map getHyperlinkColumns(SidebarModel model, Tree tree)
        {
            TreeColumn[] columns = tree.getColumns();
            HashMap result = new HashMap();
            for (int i = 0; i < columns.Length; i++)
            {
                TableVisibleColumn visibleColumn = (TableVisibleColumn)columns[i].getData();
                if (visibleColumn != null && visibleColumn.getFieldDefinition() != null && visibleColumn.getFieldDefinition() is URLFieldDefinition)
                {
                    result.put(java.lang.Integer.valueOf(i), visibleColumn.getFieldDefinition());
                }
            }
            return result;
        }

        /// <summary>
        /// Also called with null from onAfterTableRendered to drop the previous provider; the event
        /// argument is not read.
        /// </summary>
        public virtual void widgetDisposed(DisposeEvent e)
        {
            JUIUtil.safeDispose(_linkProvider);
            _linkProvider = null;
        }

        public override void onInit(SidebarModel model, bool hrrView, DocumentsViewer viewer)
        {
            _model = model;
            _tree = viewer.getTree();
            _tree.addDisposeListener(this);
            _hyperlinkColumns = getHyperlinkColumns(model, _tree);
        }

        public override void onAfterTableRendered()
        {
            // With no URL columns no provider is created, so getTooltipText returns null for every
            // cell.
            if (_hyperlinkColumns.size() == 0)
            {
                return;
            }
            // Disposes the provider from the previous render before a new one is attached to the
            // same tree.
            widgetDisposed(null);
            _linkProvider = new HyperlinkCellLinkProvider(_tree, this);
        }

        public override string getTooltipText(TreeItem item, Point pt)
        {
            // Tooltips are offered only after a render that found at least one URL column.
            if (_linkProvider != null)
            {
                URLValue value = getValueForCell(new MouseTreeCellAdapter.TreeCellLocation(_tree, pt));
                if (value != null)
                {
                    return value.getUrl();
                }
            }
            return null;
        }


        private URLValue getValueForCell(MouseTreeCellAdapter.TreeCellLocation cell)
        {
            // Columns absent from the map give a null definition, so non-URL cells resolve to
            // null.
            FieldDefinition fd = (FieldDefinition)_hyperlinkColumns.get(java.lang.Integer.valueOf(cell.column));
            // Rows whose data is not a ViewItem are treated as having no value.
            ViewItem item = !(((Widget)cell.item).getData() is ViewItem) ? null : (ViewItem)((Widget)cell.item).getData();
            if (fd != null && item != null && item.getMetadata() != null)
            {
                // A value with hasValue() false is reported as null, so the cell behaves as plain
                // text.
                URLValue value = (URLValue)item.getMetadata().getFieldValue(fd.getName(), true);
                return ((value != null && value.hasValue())) ? value : null;
            }
            return null;
        }



        /// <summary>
        /// Delegates each cell decision back to the owning handler so it uses that handler's column
        /// map.
        /// </summary>
        internal class HyperlinkCellLinkProvider : TreeCellLinkProvider
        {
            public HyperlinkCellLinkProvider(Tree baseArg1, HyperlinkTableEventsHandler hteh)
                : base(baseArg1)
            {
                this.hteh = hteh;
            }

            internal HyperlinkTableEventsHandler hteh;

            public override bool isEnabled(MouseTreeCellAdapter.TreeCellLocation cell)
            {
                // A cell acts as a link only when it resolves to a URLValue that has a value.
                return hteh.getValueForCell(cell) != null;
            }

            protected internal override void onLeftClick(MouseTreeCellAdapter.TreeCellLocation cell)
            {
                URLValue value = hteh.getValueForCell(cell);
                // Browses to the URL, passing the description, or the URL via valOrDefault in its
                // place.
                if (value != null && JTextUtil.notEmpty(value.getUrl()))
                {
                    WebUtils.browseTo(value.getUrl(), JTextUtil.valOrDefault(value.getDescription(), value.getUrl()));
                }
            }
        }
    }
}
