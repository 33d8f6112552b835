/*
 * Saves the explorer's current list view, with its active column filters joined in, as a new
 * server-side view. At construction, each column filter on the explorer's viewer is turned into a
 * query view by a chain of nested transformers (filter, then criteria, then document-group
 * extensions). Values inside one filter are OR-ed, and separate filters and the current view are
 * AND-ed. onUIStart warns about a filter that could not be turned into a query, then asks for a
 * new view name through a dialog. run creates the server view, onGetNextOperation switches the
 * sidebar to it, and onUISuccess or onUIError reports the outcome.
 */
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.configurations;
    using com.daltedor.contentlibrary;
    using com.daltedor.contentlibrary.metadata;
    using com.daltedor.sharepoint.sidebar.actions;
    using com.daltedor.sharepoint.sidebar.controls;
    using com.daltedor.sharepoint.sidebar.model;
    using com.daltedor.sharepoint.sidebar.operations;
    using com.daltedor.sharepoint.view;
    using com.daltedor.utils;
    using ikvm.@internal;
    using org.eclipse.jface.dialogs;
    using Dialog = org.eclipse.jface.dialogs.Dialog;
    using org.eclipse.jface.viewers;
    using org.eclipse.swt;
    using org.eclipse.swt.events;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.widgets;
    using System;
    
    /// <summary>
    ///  The class performs the creation of a view from the current documents view.
    /// </summary>
    [ActionInformation(type=ActionInformation.ActionType.__Enum.Create, item=ActionInformation.ItemType.__Enum.View, name=ActionInformation.ActionNames.__Enum.AddItems)]
    public class CreateViewOperation : SidebarOperation, OperationMenuAction.ContextMenuOperation
    {
        /// <summary>
        /// Identity object passed when the class logger is obtained; getCallerID creates one shared
        /// instance of it.
        /// </summary>
        private sealed class LoggerCallerID : CallerID
        {
            internal LoggerCallerID()
            {
            }
        }
        
        /// <summary>
        /// Assigned in the static constructor, so it is set before any instance method can log.
        /// </summary>
        private static global::java.util.logging.Logger Log;
        
        private LibraryViewFactory _viewFact;
        
        private LibraryView _view;
        
        /// <summary>
        /// A true value makes isEnabled return false, so an unsaved modified view cannot be saved
        /// through this operation.
        /// </summary>
        private bool _isViewModified = false;
        
        /// <summary>
        /// Null until onUIStart gets a confirmed name from the dialog; onUIError reads it with a
        /// null check because a failure can occur before that.
        /// </summary>
        private CreateViewData data;
        
        /// <summary>
        /// Result of run; stays null when the server call produced no view, and then no follow-up
        /// operation or success balloon happens.
        /// </summary>
        private LibraryView _serverView;
        
        /// <summary>
        /// Built once in the constructor, so filters changed on the explorer after this operation
        /// is created are not part of the saved view.
        /// </summary>
        private LibraryView _combinedClientFilterView;
        
        /// <summary>
        /// Set by FilterToViewTransformer when a filter's column is rejected by isSupported; if
        /// several are rejected, the last one wins, and onUIStart names only that one.
        /// </summary>
        private FieldDefinition _unsupported;
        
        private static CallerID __callerID;
        
        static CreateViewOperation() {
            // Uses getCallerID, which creates the shared caller id on first use.
            Log = global::java.util.logging.Logger.getLogger(ClassLiteral<CreateViewOperation>.Value.getName(), getCallerID());
        }

        /// <summary>
        /// Makes sure the class is initialized.
        /// </summary>
        internal static void ClassInit() {
        }

        /// <summary>
        /// The view to save is the current view with the explorer's column filters joined in, built
        /// here so that onUIStart can warn about a filter that cannot be saved.
        /// </summary>
        public CreateViewOperation(SideBarViewPart sidebar, LibraryViewFactory viewFact, LibraryView view, bool isViewModified)
            : base(SideBarMessages.MenuSaveAsListView, sidebar, 8) {
            _viewFact = viewFact;
            _view = view;
            _isViewModified = isViewModified;
            // Runs after the fields above are set, and it may fill _unsupported as a side effect
            // of transforming the filters.
            _combinedClientFilterView = combineWithFilters(viewFact, view);
        }

        private SharepointTableExplorer getSharepointExplorer() {
            return _sidebar.getSharepointExplorer();
        }

        private SidebarUserOperations getUserOperations() {
            return _sidebar.getUserOperations();
        }

        private NavigationContent getNavigationContent() {
            return _sidebar.getNavigationContent();
        }

        private ContentLibrary getCurrentDocumentLibrary() {
            return getNavigationContent().getCurrentDocumentLibrary();
        }

        /// <summary>
        /// Columns whose field name equals ListVisibleColumns.TextFieldName, ignoring case, cannot
        /// be expressed as a query and are left out of the saved view.
        /// </summary>
        internal static bool isSupported(TableVisibleColumn col) {
            return !string.Equals(col.getFieldName(), ListVisibleColumns.TextFieldName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// First AND-s the per-filter views together, then AND-s that result with the current view.
        /// For example, filters on two columns A and B over view V give (A-view AND B-view) AND V.
        /// </summary>
        private LibraryView combineWithFilters(LibraryViewFactory viewFact, LibraryView curView) {
            LibraryView filteredView = NavigationContent.combineViews(viewFact, getFilters(), CamlLogicalOperator.And, new FilterToViewTransformer(this, viewFact));
            return viewFact.combineViews(filteredView, curView, CamlLogicalOperator.And);
        }

        public virtual OperationMenuAction createAction(string group) {
            // When enterprise content is hidden, the menu text gets the enterprise-feature suffix;
            // isEnabled then returns false, so the item shows but cannot run.
            string menuText = (!JUIUtil.showEnterpriseContent()) ? JTextUtil.format("{0} {1}", new object[]{SideBarMessages.MenuSaveAsListView, SideBarMessages.EnterpriseFeature}) : SideBarMessages.MenuSaveAsListView;
            return new OperationMenuAction(this, group, menuText, FabricImages.CreateView_png16);
        }

        /// <summary>
        /// Returns null when the user cancels, which onUIStart treats as aborting the operation.
        /// </summary>
        protected internal virtual CreateViewData getNewViewData(LibraryView view) {
            CreateViewActionDialog viewInf = new CreateViewActionDialog(this, this.getDialogsShell(), view, _viewFact);
            if (Dialog.CANCEL == viewInf.open())
            {
                return null;
            }
            return viewInf.getValue();
        }

        /// <summary>
        /// Only viewer filters that are ColumnViewerFilter instances are kept; any other kind of
        /// viewer filter is not carried into the saved view.
        /// </summary>
        private ColumnViewerFilter[] getFilters() {
            ViewerFilter[] viewFilters = ((StructuredViewer)getSharepointExplorer().getViewer()).getFilters();
            return (ColumnViewerFilter[])JColl.collect(viewFilters, new ColumnFilterPredicate(this)).toArray(new ColumnViewerFilter[0]);
        }

        public virtual OperationMenuAction createAction() {
            return createAction("top");
        }

        /// <summary>
        /// Order matters: the warning comes first, so cancelling it skips the name dialog, and
        /// base.onUIStart runs only after a name was confirmed. Returning false stops the
        /// operation.
        /// </summary>
        protected internal override bool onUIStart() {
            if (_unsupported != null) {
                var unsupportedMessage = JUIUtil.getMsgDialog(SideBarMessages.SaveAsListViewToolTipCaption, JTextUtil.format(SideBarMessages.CreateView_FieldNotSupported, new object[]{_unsupported.getDisplayName()}), MessageDialog.WARNING, JUIUtil.OkCancelStrings, 0, getDialogsShell(), 1);
                if (unsupportedMessage.open() == Dialog.CANCEL) {
                    return false;
                }
            }
            this.data = this.getNewViewData(this._view);
            if (this.data != null && base.onUIStart()) {
                return true;
            }
            return false;
        }

        protected internal override void run() {
            base.run();
            // data is non-null here only because onUIStart returned true after the dialog produced
            // a value.
            this._serverView = this._viewFact.createServerView(this._combinedClientFilterView, data.ViewName, data.IsPersonal);
        }
        
        /// <summary>
        /// Chains a change-view operation so the sidebar shows the newly created view; with no
        /// server view there is nothing to switch to.
        /// </summary>
        protected internal override OperationBase onGetNextOperation() {
            if (this._serverView == null)
            {
                return null;
            }
            return getUserOperations().getChangeViewOperation(this._serverView);
        }

        protected internal override void onUISuccess() {
            if (_serverView != null) {
                _sidebar.showBalloonTip(SideBarMessages.SaveAsListViewToolTipCaption, JTextUtil.format(SideBarMessages.SaveAsListViewToolTipTextSucceeded, new object[]{data.ViewName}), SWT.ICON_INFORMATION);
            }
            return;
        }

        protected internal override void onUIError(Exception th) {
            Log.log(global::java.util.logging.Level.SEVERE, "Create view action failed", th);
            // Falls back to the text "unknown" for the view name when the error happened before
            // the dialog returned data.
            JUIUtil.openErrorMessageBox(SideBarMessages.SaveAsListViewToolTipCaption, JTextUtil.getMoreDetails(th, JTextUtil.format(SideBarMessages.SaveAsListViewToolTipTextFailed, new object[]{(data != null) ? data.ViewName : "unknown"})), getDialogsShell());
            return;
        }

        public virtual bool isEnabled() {
            // Every condition must hold: enterprise content is shown, the view is unmodified, the
            // navigation content's query is not current, the configuration allows view creation,
            // and the current library's "library.SupportsViewCreation" property is true.
            if (JUIUtil.showEnterpriseContent() && !this._isViewModified && !this.getNavigationContent().isQueryCurrent() && ViewConfiguration.SupportCreateView.isTrue() && JTextUtil.isTrue((IPropertiesBase)getCurrentDocumentLibrary(), "library.SupportsViewCreation")) {
                return true;
            }
            return false;
        }

        string OperationMenuAction.ContextMenuOperation.getName() => this.getName();

        /// <summary>
        /// Delegates to the base class start, which drives onUIStart, run and the UI callbacks.
        /// </summary>
        bool OperationMenuAction.ContextMenuOperation.start() => base.start();

        ContextMenuAction OperationMenuAction.ContextMenuOperation.createAction()
        {
            return this.createAction();
        }

        /// <summary>
        /// Lazily creates the single caller id; the static constructor triggers the first call.
        /// </summary>
        internal static CallerID getCallerID()
        {
            if (__callerID == null)
            {
                __callerID = new LoggerCallerID();
            }
            return __callerID;
        }
        
        /// <summary>
        /// Turns one column filter into a query view, or records the column in
        /// _operation._unsupported and returns null when isSupported rejects it.
        /// </summary>
        internal class FilterToViewTransformer : java.lang.Object, Transformer {
            
            internal CreateViewOperation _operation;
            
            private LibraryViewFactory _viewFact;
            
            public virtual LibraryView transform(ColumnViewerFilter filter) {
                if (CreateViewOperation.isSupported(filter.getColumn())) {
                    // All criteria of one filter are OR-ed: a Status filter with values A and B
                    // becomes Status = A OR Status = B.
                    LibraryView filterView = NavigationContent.combineViews(this._viewFact, filter.getFilteringCriteria().toArray(), CamlLogicalOperator.Or, new CriteriaToViewTransformer(this, this._viewFact, filter));
                    // A filter that also selects empty cells adds an IsNull test, so the example
                    // above becomes (Status = A OR Status = B) OR Status IsNull.
                    if (filter.hasEmptyValue()) {
                        LibraryView emptyValuesView = this._viewFact.createQueryView(filter.getColumn().getFieldDefinition(), null, CamlOperator.IsNull);
                        filterView = this._viewFact.combineViews(filterView, emptyValuesView, CamlLogicalOperator.Or);
                    }
                    return filterView;
                }
                _operation._unsupported = filter.getColumn().getFieldDefinition();
                return null;
            }

            internal FilterToViewTransformer(CreateViewOperation cvo, LibraryViewFactory lvf)
                : base() {
                _operation = cvo;
                _viewFact = lvf;
            }
            
            public virtual object transform(object obj)
            {
                return this.transform((ColumnViewerFilter) obj);
            }
            
            /// <summary>
            /// Turns one filtering criterion into a query view for the filter's column.
            /// </summary>
            internal class CriteriaToViewTransformer : java.lang.Object, Transformer {
                
                internal FilterToViewTransformer _parent;
                
                private LibraryViewFactory _viewFact;
                
                private ColumnViewerFilter _filter;
                
                public virtual object transform(object val2) {
                    // A document group matches any of its extensions, so its extensions are OR-ed
                    // together rather than compared as one value.
                    if (val2 is DocumentGroup) {
                        LibraryView filterView = NavigationContent.combineViews(this._viewFact, ((DocumentGroup)val2).getExtensions(), CamlLogicalOperator.Or, new ExtensionToViewTransformer(this, this._viewFact, this._filter));
                        return filterView;
                    }
                    // A value range is compared with Geq and any other value with Eq, both against
                    // the filter column's field definition.
                    return this._viewFact.createQueryView(this._filter.getColumn().getFieldDefinition(), val2, (val2 is IValuesRange) ? CamlOperator.Geq : CamlOperator.Eq);
                }

                internal CriteriaToViewTransformer(FilterToViewTransformer cvo, LibraryViewFactory lvf, ColumnViewerFilter cvf) : base() {
                    _parent = cvo;
                    this._viewFact = lvf;
                    this._filter = cvf;
                }

                /// <summary>
                /// Turns a single extension into a query on the filter's column.
                /// </summary>
                internal class ExtensionToViewTransformer : java.lang.Object, Transformer {
                    
                    internal CriteriaToViewTransformer _parent;
                    
                    private LibraryViewFactory _viewFact;
                    
                    private ColumnViewerFilter _filter;
                    
                    public virtual object transform(object ext) {
                        // An extension that DocumentType maps to no_extension is queried as IsNull
                        // rather than compared by equality.
                        return DocumentType.fromExtension(ext.ToString()) != DocumentType.no_extension ? this._viewFact.createQueryView(this._filter.getColumn().getFieldDefinition(), ext.ToString(), CamlOperator.Eq) : this._viewFact.createQueryView(this._filter.getColumn().getFieldDefinition(), null, CamlOperator.IsNull);
                    }

                    internal ExtensionToViewTransformer(CriteriaToViewTransformer cvo, LibraryViewFactory lvf, ColumnViewerFilter cvf) : base() {
                        _parent = cvo;
                        this._viewFact = lvf;
                        this._filter = cvf;
                    }
                }
            }
        }

        /// <summary>
        /// Used by getFilters to keep only column filters from the viewer's filter list.
        /// </summary>
        internal class ColumnFilterPredicate : java.lang.Object, Predicate
        {
            
            internal CreateViewOperation _operation;
            
            internal ColumnFilterPredicate(CreateViewOperation cvo)
                : base()
            {
                _operation = cvo;
            }
            
            public virtual bool evaluate(ViewerFilter item)
            {
                return item is ColumnViewerFilter;
            }
            
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((ViewerFilter) obj);
            }
        }

        /// <summary>
        /// Name prompt for the new view. OK stays disabled until the typed name is non-empty and
        /// differs from every existing view name, compared lower-cased and trimmed.
        /// </summary>
        public class CreateViewActionDialog : Dialog
        {
            private CreateViewData _data;
            
            private LibraryView _view;
            
            private string[] _usedViewNames;
            
            internal CreateViewOperation _operation;
            
            public CreateViewActionDialog(CreateViewOperation cvo, Shell parentShell, LibraryView view, LibraryViewFactory viewFact)
                : base(parentShell) {
                _operation = cvo;
                // Seeds the result with the current view's display name, and the view is always
                // recorded as personal.
                this._data = new CreateViewData(view.getDisplayName(), true);
                this._view = view;
                global::java.util.List views = JColl.collect(viewFact.getViews());
                // The factory's no-view and checked-out-items views are added so their names are
                // also refused.
                JColl.addAll(views, new LibraryView[]{viewFact.getNoView(), viewFact.getMyCheckedOutItemsView()});
                this._usedViewNames = (string[])JColl.collect(views, new ViewNameTransformer(this)).toArray(new string[0]);
            }
            
            public virtual CreateViewData getValue() {
                return this._data;
            }
            
            /// <summary>
            /// OK starts disabled; only ViewNameKeyListener enables it, so the name must be edited
            /// at least once before it can be confirmed.
            /// </summary>
            protected internal override Button createButton(Composite parent, int id, string label, bool defaultButton) {
                Button b = base.createButton(parent, id, label, defaultButton);
                if (id == IDialogConstants.OK_ID)
                {
                    b.setEnabled(false);
                }
                return b;
            }
            
            protected internal override void configureShell(Shell newShell) {
                base.configureShell(newShell);
                newShell.setImage(FabricImages.CreateView_png32.getImage());
                newShell.setText(SideBarMessages.CreateView_Title);
            }
            
            protected internal override Control createDialogArea(Composite parent) {
                Composite container = (Composite)base.createDialogArea(parent);
                Label nameLabel = new Label(container, SWT.NONE);
                nameLabel.setText(SideBarMessages.CreateView_Name);
                Text nameText = new Text(container, SWT.BORDER);
                GridData gridData = new GridData(SWT.FILL, -1, true, false);
                gridData.minimumWidth = JUIUtil.scale(400);
                Color defaultTextColor = nameText.getForeground();
                Font defaultTextFont = nameText.getFont();
                Color emptyTextColor = JUIUtil.getGrayTextColor();
                Font emptyTextFont = JUIUtil.getItalicFont();
                // The field starts in the gray, italic empty-text style even though it is
                // prefilled; the key listener switches to the normal style once the name is valid.
                nameText.setForeground(emptyTextColor);
                JUIUtil.setCssClassName(nameText, "Comment");
                nameText.setFont(emptyTextFont);
                if (this._view.getDisplayName() != null)
                {
                    nameText.setText(this._view.getDisplayName());
                }
                // Selecting the prefilled name lets the first keystroke replace it.
                nameText.selectAll();
                nameText.setLayoutData(gridData);
                nameText.addKeyListener(new ViewNameKeyListener(this, nameText, defaultTextColor, defaultTextFont, emptyTextColor, emptyTextFont));
                Label privateLabel = new Label(container, SWT.NONE);
                privateLabel.setText(SideBarMessages.CreateView_Private);
                privateLabel.setFont(emptyTextFont);
                return container;
            }

            /// <summary>
            /// Normalizes view names for the uniqueness check.
            /// </summary>
            internal class ViewNameTransformer : java.lang.Object, Transformer
            {
                internal CreateViewActionDialog _dialog;
                
                public virtual string transform(LibraryView val)
                {
                    // A null view maps to the empty string, which keyReleased already rejects
                    // through hasText, so it never blocks a real name.
                    return (val == null) ? "" : val.getDisplayName().ToLower().Trim();
                }

                internal ViewNameTransformer(CreateViewActionDialog cvocvad)
                    : base()
                {
                    _dialog = cvocvad;
                }
                
                public virtual object transform(object obj)
                {
                    return this.transform((LibraryView) obj);
                }
            }

            /// <summary>
            /// Checks the name on every key release and updates the field style, the OK button and
            /// the dialog's result.
            /// </summary>
            internal class ViewNameKeyListener : KeyAdapter {
                internal CreateViewActionDialog _dialog;
                
                private Text _nameText;
                
                private Color _validColor;
                
                private Font _validFont;
                
                private Color _invalidColor;
                
                private Font _invalidFont;

                internal ViewNameKeyListener(CreateViewActionDialog cvocvad, Text t, Color c1, Font f1, Color c2, Font f2)
                     : base() {
                    _dialog = cvocvad;
                    _nameText = t;
                    _validColor = c1;
                    _validFont = f1;
                    _invalidColor = c2;
                    _invalidFont = f2;
                }
                
                public override void keyReleased(KeyEvent e) {
                    string name = this._nameText.getText();
                    // Compares the lower-cased, trimmed text, so typing "  Budget " is refused
                    // when a view named "budget" exists.
                    if (JTextUtil.hasText(name) && !JColl.contains(this._dialog._usedViewNames, name.ToLower().Trim()))
                    {
                        this._nameText.setForeground(this._validColor);
                        this._nameText.setFont(this._validFont);
                        this._dialog.getButton(IDialogConstants.OK_ID).setEnabled(true);
                    }
                    else
                    {
                        this._nameText.setForeground(this._invalidColor);
                        this._nameText.setFont(this._invalidFont);
                        this._dialog.getButton(IDialogConstants.OK_ID).setEnabled(false);
                    }
                    // Replaced even when the name is invalid, but OK is disabled then, so getValue
                    // after OK holds a valid name. The stored name is the raw text, not trimmed.
                    this._dialog._data = new CreateViewData(name, true);
                }
            }
        }

        /// <summary>
        /// The name and personal flag chosen in the dialog; the property setters are private, so
        /// only the constructor sets them through the properties.
        /// </summary>
        public class CreateViewData : java.lang.Object
        {
            internal string _viewName;
            
            internal bool _isPersonal;
            
            public CreateViewData(string viewName, bool isPersonal)
                : base()
            {
                this.ViewName = viewName;
                this.IsPersonal = isPersonal;
            }
            
            public string ViewName
            {
                get => this._viewName;
                private set => this._viewName = value;
            }
            
            public bool IsPersonal
            {
                get => this._isPersonal;
                private set => this._isPersonal = value;
            }
        }
    }
}
