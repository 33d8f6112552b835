using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// View model of a BaseTableDialog: the item the dialog is about, its columns, the rows (the
    /// feed data, loaded by init on a worker thread) and the choices of the editable option
    /// column.
    /// </summary>
    public abstract class BaseTableDialogViewModel : java.lang.Object
    {
        protected internal ViewItem _viewItem;

        protected internal com.daltedor.social.IFileShareManager _fileShareManager;

        protected internal com.daltedor.sharepoint.sidebar.extensions.IResourceProvider _resourceProvider;

        protected BaseTableDialogViewModel(ViewItem item)
        {
            _viewItem = item;
            _fileShareManager = SiteHelper.getFileShareManager(item.getSite());
            _resourceProvider = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance(item);
        }

        public virtual ViewItem getViewItem()
        {
            return _viewItem;
        }

        protected internal virtual com.daltedor.sharepoint.sidebar.extensions.IResourceProvider getResourceProvider()
        {
            return _resourceProvider;
        }

        protected internal abstract string getDialogTitle();

        /// <summary>
        /// Loads what the dialog shows; runs on a worker thread before the table is filled.
        /// </summary>
        protected internal abstract void init(org.eclipse.core.runtime.IProgressMonitor monitor);

        protected internal abstract bool isReadOnly();

        protected internal abstract Column[] getTableColumns();

        /// <summary>
        /// Index of the column whose value can be chosen from getAvailableOptions; -1 for none.
        /// </summary>
        protected internal virtual int getOptionsColumnIndex()
        {
            return -1;
        }

        protected internal virtual SelectOption[] getAvailableOptions(object entry)
        {
            return new SelectOption[0];
        }

        public abstract string getConfirmRemoveMessage(java.util.List entries);

        /// <summary>
        /// Takes a changed row entry.
        /// </summary>
        public abstract void update(object entry);

        /// <summary>
        /// The rows' source handed to the dialog's fill methods.
        /// </summary>
        protected internal virtual object getFeedData()
        {
            return __n1d0d8de92d91bc7dbb527636();
        }

        public virtual object __n1d0d8de92d91bc7dbb527636()
        {
            throw new java.lang.AbstractMethodError();
        }

        /// <summary>
        /// A table column: its width (unscaled pixels) and header text.
        /// </summary>
        public class Column : java.lang.Object
        {
            private readonly int _width;
            private readonly string _name;

            public Column(int width, string name)
            {
                _width = width;
                _name = name;
            }

            public virtual int getWidth()
            {
                return _width;
            }

            public virtual string getName()
            {
                return _name;
            }
        }

        /// <summary>
        /// One choice of the option column: the value passed on when it is chosen, its text, and
        /// whether it is the current one.
        /// </summary>
        public class SelectOption : java.lang.Object
        {
            private readonly int _value;
            private readonly string _text;
            private readonly bool _selected;

            public SelectOption(int value, string text, bool selected)
            {
                _value = value;
                _text = text;
                _selected = selected;
            }

            public virtual int getValue()
            {
                return _value;
            }

            public virtual string getText()
            {
                return _text;
            }

            public virtual bool isSelected()
            {
                return _selected;
            }
        }
    }
}
