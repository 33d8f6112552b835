// Stand-in for org.eclipse.jface.preference.PreferenceDialog (JFace): a dialog listing preference pages in a tree (a Tree whose selection shows the page picked), showing the selected page; OK runs performOk on every page made
using org.eclipse.swt;
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.preference
{
    public class PreferenceDialog : org.eclipse.jface.dialogs.Dialog, IPreferencePageContainer
    {
        private readonly PreferenceManager preferenceManager;
        private IPreferencePage currentPage;
        private Composite pageContainer;
        private Tree tree;
        private Point minimumPageSize = new Point(400, 400);
        private object selectedNode;

        public PreferenceDialog(Shell parentShell, PreferenceManager manager) : base(parentShell)
        {
            preferenceManager = manager;
        }

        public virtual void setSelectedNode(string pageId) { selectedNode = pageId; }

        public virtual void setMinimumPageSize(int minWidth, int minHeight) { minimumPageSize = new Point(minWidth, minHeight); }

        protected internal override bool isResizable() => true;

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite composite = (Composite)base.createDialogArea(parent);
            ((GridLayout)composite.getLayout()).numColumns = 2;
            // The page tree: the manager's nodes under their parents, a node picked there shows its page.
            tree = new Tree(composite, SWT.SINGLE | SWT.BORDER);
            tree.setLayoutData(new GridData(GridData.FILL_VERTICAL));
            foreach (IPreferenceNode root in preferenceManager.getRootSubNodes()) addItem(new TreeItem(tree, SWT.NONE), root);
            tree.addListener(SWT.Selection, new PageSelection(this));
            pageContainer = new Composite(composite, SWT.NONE);
            pageContainer.setLayout(new FillLayout());
            GridData data = new GridData(GridData.FILL_BOTH);
            data.widthHint = minimumPageSize.x;
            data.heightHint = minimumPageSize.y;
            pageContainer.setLayoutData(data);
            IPreferenceNode node = findNode(selectedNode as string);
            if (node == null)
            {
                IPreferenceNode[] roots = preferenceManager.getRootSubNodes();
                if (roots.Length > 0) node = roots[0];
            }
            if (node != null && showPage(node)) tree.setSelection(findItem(tree.getItems(), node));
            return composite;
        }

        private static void addItem(TreeItem item, IPreferenceNode node)
        {
            item.setText(node.getLabelText() ?? node.getId());
            item.setData(node);
            foreach (IPreferenceNode child in node.getSubNodes()) addItem(new TreeItem(item, SWT.NONE), child);
            item.setExpanded(true);
        }

        private static TreeItem findItem(TreeItem[] items, IPreferenceNode node)
        {
            foreach (TreeItem item in items)
            {
                TreeItem found = item.getData() == node ? item : findItem(item.getItems(), node);
                if (found != null) return found;
            }
            return null;
        }

        private sealed class PageSelection : java.lang.Object, Listener
        {
            private readonly PreferenceDialog owner;
            internal PageSelection(PreferenceDialog owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                if (e.item?.getData() is IPreferenceNode node) owner.showPage(node);
            }
        }

        private IPreferenceNode findNode(string id)
        {
            if (id == null) return null;
            foreach (IPreferenceNode node in toEnumerable(preferenceManager.getElements(PreferenceManager.PRE_ORDER)))
                if (node.getId() == id) return node;
            return null;
        }

        private static IEnumerable<object> toEnumerable(java.util.List list)
        {
            for (int i = 0; i < list.size(); i++) yield return list.get(i);
        }

        /// <summary>Makes the node's page (once) and shows it in the page area.</summary>
        protected internal virtual bool showPage(IPreferenceNode node)
        {
            if (node == null) return false;
            if (node.getPage() == null) node.createPage();
            IPreferencePage page = node.getPage();
            if (page == null) return false;
            if (currentPage != null && !currentPage.okToLeave()) return false;
            page.setContainer(this);
            if (page.getControl() == null) page.createControl(pageContainer);
            currentPage?.setVisible(false);
            currentPage = page;
            currentPage.setVisible(true);
            return true;
        }

        protected internal override void okPressed()
        {
            foreach (object o in toEnumerable(preferenceManager.getElements(PreferenceManager.PRE_ORDER)))
            {
                IPreferencePage page = ((IPreferenceNode)o).getPage();
                if (page != null && !page.performOk()) return;
            }
            base.okPressed();
        }

        protected internal override void cancelPressed()
        {
            foreach (object o in toEnumerable(preferenceManager.getElements(PreferenceManager.PRE_ORDER)))
            {
                IPreferencePage page = ((IPreferenceNode)o).getPage();
                if (page != null && !page.performCancel()) return;
            }
            base.cancelPressed();
        }

        public override bool close()
        {
            foreach (object o in toEnumerable(preferenceManager.getElements(PreferenceManager.PRE_ORDER)))
                ((IPreferenceNode)o).disposeResources();
            currentPage = null;
            return base.close();
        }

        public virtual void updateTitle() { }
    }
}
