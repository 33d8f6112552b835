/*
 * Shows a list item's attachment URLs in an SWT table and lets the user open, copy, save, drag,
 * remove and add attachments. In display forms the table is read-only. In edit forms, hosted by
 * the JFace cell editor, it gains a remove column, a Remove menu entry and an add button that
 * opens a file dialog. The descriptor keeps three string lists: the URLs it was filled with, the
 * entries currently shown (row for row with the table), and local paths picked for upload. Nothing
 * is written while editing; onAfterSubmit compares those lists and starts a delete, upload or
 * refresh operation.
 */
using System;
using System.Collections;
using ikvm.runtime;
using System.Collections.Generic;
using System.Linq;
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class AttachmentsPropertyDescriptor : com.daltedor.sharepoint.sidebar.properties.FieldPropertyDescriptor
	{
        /// <summary>
        /// Key under which createMenuItem stores each menu item's enablement rule with setData, and
        /// under which isEnabled reads it back; the simple class name of MenuEnablement serves as
        /// the key string.
        /// </summary>
        private static string MenuEnablementKey = ikvm.@internal.ClassLiteral<MenuEnablement>.Value.getSimpleName();
        /// <summary>
        /// Placeholder shown when there are no attachments; disposeTable and disposeLabel swap it
        /// with _table in the same parent, one replacing the other.
        /// </summary>
        private global::org.eclipse.swt.widgets.Label _noAttachments;
        /// <summary>
        /// One row per entry of _urls, with columns for the file-type icon, the file name and, in
        /// edit mode, a delete icon. disposeTable sets it to null, which disposeLabel checks to
        /// know the label is showing.
        /// </summary>
        private global::org.eclipse.swt.widgets.Table _table;
        private com.daltedor.common.dnd.DragSource _dragSource;
        /// <summary>
        /// Non-null only when the table was filled in edit mode; every listener uses this null
        /// check to decide whether click removal, the Delete key and the hover cues apply.
        /// </summary>
        private global::org.eclipse.swt.widgets.TableColumn _removeCol;
        /// <summary>
        /// Cell editor of the edit form; remove and addItem call its markDirty after each change,
        /// so it must exist before either runs.
        /// </summary>
        private TableCellEditor _editor;
        /// <summary>
        /// Hover tooltip over the remove column; both mouse listeners dispose it before doing
        /// anything else, so at most one exists at a time.
        /// </summary>
        private global::org.eclipse.swt.widgets.ToolTip _removeToolTip;
        /// <summary>
        /// Strings the table was first filled with; shouldDelete compares them with _urls to detect
        /// removals. fillTable appends to this list each time it runs.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private readonly java.util.List _originalUrls;
        /// <summary>
        /// Entries currently shown, in row order: index i here is row i of _table, which
        /// getUrlForIndex and remove rely on. Entries from the item start with http; entries added
        /// through the file dialog are local paths.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private readonly java.util.List _urls;
        /// <summary>
        /// Local file paths picked in the file dialog and not yet uploaded; used for duplicate
        /// checks, by isDirty, and to build the upload data on submit.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private readonly java.util.List _toAddPaths;
        /// <summary>
        /// Callers must assign _table before this runs, since every step uses it. Listeners are
        /// wired first, then two or three columns are created and one row is added per URL. The
        /// remove column exists only in edit mode, which later decides whether clicks and the
        /// Delete key remove rows. The resize listener keeps col1 and col2 so it can size them
        /// whenever the table resizes.
        /// </summary>
        private void fillTable(string[] data, bool isEditMode)
        {
            addDragSupport();
            com.daltedor.common.collections.JColl.addAll(_originalUrls, (object[])data);
            this.addMouseListeners();
            _table.addKeyListener(new AttachmentsPropertyDescriptor.TableKeyListener(this));
            global::org.eclipse.swt.widgets.TableColumn col1 = new global::org.eclipse.swt.widgets.TableColumn(_table, global::org.eclipse.swt.SWT.NONE);
            global::org.eclipse.swt.widgets.TableColumn col2 = new global::org.eclipse.swt.widgets.TableColumn(_table, global::org.eclipse.swt.SWT.NONE);
            _removeCol = isEditMode ? new global::org.eclipse.swt.widgets.TableColumn(_table, global::org.eclipse.swt.SWT.NONE) : null;
            // The icon and remove columns share this width, derived by JUIUtil.scale from 30;
            // ColumnResizeListener gives the name column whatever is left.
            int removeWidth = com.daltedor.common.JUIUtil.scale(30);
            _table.addControlListener(new AttachmentsPropertyDescriptor.ColumnResizeListener(this, col1, removeWidth, col2));
            foreach (string fullUrl in data)
            {
                addFileName(fullUrl, com.daltedor.common.JFileUtil.getFileName(fullUrl), isEditMode);
            }

            col1.pack();
            col2.pack();

            if (_removeCol != null)
            {
                _removeCol.pack();
            }
        }

        /// <summary>
        /// Builds Open, a Copy cascade with link, address and document entries, Save As and, in
        /// edit mode only, a separator and Remove. Each top-level item carries a MenuEnablement
        /// rule that SelectionMouseAdapter evaluates on right-click; the separator carries none, so
        /// isEnabled returns false for it.
        /// </summary>
        private global::org.eclipse.swt.widgets.Menu getContextMenu(global::org.eclipse.swt.widgets.Table table, bool isEditMode)
        {
            var menu = new global::org.eclipse.swt.widgets.Menu(table);

            // open
            var item = createMenuItem(menu, global::org.eclipse.swt.SWT.PUSH, MenuEnablement.Single);
            item.setText(SideBarMessages.Open);
            item.addSelectionListener(new AttachmentsPropertyDescriptor.OpenSelectionListener(this));

            // copy
            item = createMenuItem(menu, global::org.eclipse.swt.SWT.CASCADE, MenuEnablement.Multi);
            item.setText(SideBarMessages.Copy);

            // menu
            var subMenu = new global::org.eclipse.swt.widgets.Menu(menu);
            item.setMenu(subMenu);

            // link
            var subItem = new global::org.eclipse.swt.widgets.MenuItem(subMenu, global::org.eclipse.swt.SWT.PUSH);
            // The tab and Ctrl+C text only show the shortcut in the menu; the key press itself is
            // handled by TableKeyListener, which copies documents instead of links when
            // DNDConfiguration says so.
            subItem.setText(SideBarMessages.CopyLink + "\tCtrl+C");
            subItem.addSelectionListener(new AttachmentsPropertyDescriptor.CopyLinkSelectionListener(this));

            // address
            subItem = new global::org.eclipse.swt.widgets.MenuItem(subMenu, global::org.eclipse.swt.SWT.PUSH);
            subItem.setText(SideBarMessages.CopyAddress);
            subItem.addSelectionListener(new AttachmentsPropertyDescriptor.CopyAddressSelectionListener(this));

            // document
            subItem = new global::org.eclipse.swt.widgets.MenuItem(subMenu, global::org.eclipse.swt.SWT.PUSH);
            subItem.setText(SideBarMessages.CopyDocument);
            subItem.addSelectionListener(new AttachmentsPropertyDescriptor.CopyDocumentSelectionListener(this));

            // save as
            item = createMenuItem(menu, global::org.eclipse.swt.SWT.PUSH, MenuEnablement.Single);
            item.setText(SideBarMessages.MenuSaveAs);
            item.addSelectionListener(new AttachmentsPropertyDescriptor.SaveAsSelectionListener(this));

            // delete
            if (isEditMode)
            {
                new global::org.eclipse.swt.widgets.MenuItem(menu, global::org.eclipse.swt.SWT.SEPARATOR);
                // AnySignle enables Remove for exactly one selected row even when that row is a
                // newly added local path, for which the Single and Multi entries are disabled.
                item = createMenuItem(menu, global::org.eclipse.swt.SWT.PUSH, MenuEnablement.AnySignle);
                item.setText(SideBarMessages.MenuRemove);
                item.addSelectionListener(new AttachmentsPropertyDescriptor.RemoveSelectionListener(this));
            }
            return menu;
        }

        /// <summary>
        /// Full-row, multi-select table that fills its grid cell; the accessible adapter gives each
        /// row a spoken name.
        /// </summary>
        private global::org.eclipse.swt.widgets.Table createTable(global::org.eclipse.swt.widgets.Composite parent)
        {
            var table = new global::org.eclipse.swt.widgets.Table(parent, global::org.eclipse.swt.SWT.FULL_SELECTION | global::org.eclipse.swt.SWT.MULTI);
            table.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.FILL, true, true));
            table.getAccessible().addAccessibleListener(new AttachmentsPropertyDescriptor.AttachmentsAccessibleAdapter(this, table));
            return table;
        }

        /// <summary>
        /// The table is filled before the menu is built and attached; SelectionMouseAdapter later
        /// caches this menu on the first right-click.
        /// </summary>
        private void createContents(string[] data, bool isEditMode)
        {
            fillTable(data, isEditMode);
            var menu = getContextMenu(_table, isEditMode);
            if (menu != null)
            {
                _table.setMenu(menu);
            }
        }

        /// <summary>
        /// Attachments are editable and shown in display forms only for CustomListItemViewItem
        /// items; onAfterSubmit casts the owner item to that type as well.
        /// </summary>
        private bool isCustomItem()
        {
            return getOwner().getItem() is com.daltedor.sharepoint.view.CustomListItemViewItem;
        }

        /// <summary>
        /// Creates and stores the placeholder in parent and returns it, so callers that must return
        /// the form control can hand it back directly.
        /// </summary>
        private global::org.eclipse.swt.widgets.Label createNoAttachmentsLabel(global::org.eclipse.swt.widgets.Composite parent)
        {
            _noAttachments = new global::org.eclipse.swt.widgets.Label(parent, global::org.eclipse.swt.SWT.NONE);
            _noAttachments.setText(PropertyMessages.NoAttachments);
            _noAttachments.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.FILL, true, true));
            return _noAttachments;
        }

        private com.daltedor.sharepoint.sidebar.SideBarViewPart getViewPart()
        {
            return base._owner.getParentCollection().getUIOperationContext().getViewPart();
        }

        /// <summary>
        /// Allows copy and link drags from the table; AttachmentsDragSource supplies the current
        /// selection through getSelectedItems, which is null when a selected row is a local path.
        /// </summary>
        private void addDragSupport()
        {
            _dragSource = new com.daltedor.common.dnd.DragSource(_table, global::org.eclipse.swt.dnd.DND.DROP_COPY | global::org.eclipse.swt.dnd.DND.DROP_LINK);
            _dragSource.addDragListener(new AttachmentsPropertyDescriptor.AttachmentsDragSource(this, getViewPart(), _dragSource));
        }

        private void addMouseListeners()
        {
            _table.addMouseListener(new SelectionMouseAdapter(this));
            _table.addMouseMoveListener(new RemoveCursorMouseMoveListener(this));
            _table.addMouseTrackListener(new RemoveToolTipMouseTrackListener(this));
        }

        /// <summary>
        /// Appends one row and its entry together, keeping _urls aligned with the table rows. The
        /// icon is chosen from the file name's extension. In edit mode column 2 shows the delete
        /// image that clicks in that column act on.
        /// </summary>
        private void addFileName(string fullUrl, string fileName, bool isEditMode)
        {
            string extension = com.daltedor.common.JFileUtil.getFileExtension(fileName);
            global::org.eclipse.swt.graphics.Image fileIcon = com.daltedor.common.FabricImages.FabricImageType.Filetype.getImage(extension);
            global::org.eclipse.swt.widgets.TableItem item = new global::org.eclipse.swt.widgets.TableItem(_table, global::org.eclipse.swt.SWT.NONE);
            item.setImage(0, fileIcon);
            item.setText(1, fileName);
            if (isEditMode)
            {
                item.setImage(2, com.daltedor.common.FabricImages.IMAGE_DELETE_16.getImage());
            }
            _urls.add(fullUrl);
        }


        /// <summary>
        /// True as soon as any original URL is missing from _urls. For originals [a, b] and current
        /// [a, C:\new.txt], b is missing, so it returns true even though an addition also happened.
        /// With no originals it returns false.
        /// </summary>
        private bool shouldDelete()
        {
            java.util.Iterator iterator = _originalUrls.iterator();
            while (iterator.hasNext())
            {
                string original = (string)iterator.next();
                if (!_urls.contains(original))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Dirty when there is something to upload or something removed; the result is a boxed Java
        /// Boolean that onAfterSubmit unboxes.
        /// </summary>
        private java.lang.Boolean isDirty()
        {
            if (!_toAddPaths.isEmpty() || shouldDelete())
            {
                return java.lang.Boolean.TRUE;
            }
            else

                return java.lang.Boolean.FALSE;
        }

        /// <summary>
        /// Replaces the emptied table with the no-attachments label in the same parent and lays
        /// that parent out so the label takes the table's place. _table is nulled so disposeLabel
        /// can tell the label is showing.
        /// </summary>
        protected internal virtual void disposeTable()
        {
            var parent = _table.getParent();
            com.daltedor.common.JUIUtil.safeDispose(_table);
            _table = null;
            createNoAttachmentsLabel(parent);
            parent.layout(true, true);
        }

        /// <summary>
        /// Wraps each selected row's entry as a downloadable item, in selection order. If any
        /// selected row has no http URL, such as a freshly added local path, the whole result is
        /// null rather than a partial array. That makes the Single and Multi menu rules false and
        /// turns open, copy and save into no-ops. With no selection the result is an empty array.
        /// </summary>
        private global::com.daltedor.sharepoint.view.IDownloadableItem[] getSelectedItems()
        {
            var indices = _table.getSelectionIndices();
            var downloadables = new global::java.util.ArrayList(indices.Length);
            foreach (var index in indices)
            {
                string url = getUrlForIndex(index);
                if (com.daltedor.common.JTextUtil.notEmpty(url))
                {
                    downloadables.add(getDownloadable(url));
                }
                else
                {
                    return null;
                }
            }

            // toArray with a zero-length typed array yields an IDownloadableItem array sized to
            // the list.
            return (com.daltedor.sharepoint.view.IDownloadableItem[]) ((global::java.util.List)downloadables).toArray(new com.daltedor.sharepoint.view.IDownloadableItem[0]);
        }

        /// <summary>
        /// Tags the item with its rule so isEnabled can decide on each right-click whether it is
        /// enabled.
        /// </summary>
        private global::org.eclipse.swt.widgets.MenuItem createMenuItem(global::org.eclipse.swt.widgets.Menu menu, int style, MenuEnablement whenEnabled)
        {
            var item = new global::org.eclipse.swt.widgets.MenuItem(menu, style);
            item.setData(MenuEnablementKey, whenEnabled);
            return item;
        }

        /// <summary>
        /// Returns the row's entry only when it starts with "http". Local paths from the file
        /// dialog and negative indices (no selection) give null. A non-negative index must be below
        /// _urls.size().
        /// </summary>
        private string getUrlForIndex(int index)
        {
            if (index >= 0)
            {
                string url = (string)_urls.get(index);
                return global::java.lang.String.instancehelper_startsWith(url, "http") ? url : null;
            }
            return null;
        }

        private com.daltedor.sharepoint.view.IDownloadableItem getDownloadable(string url)
        {
            return new AttachmentsPropertyDescriptor.AttachmentDownloadableItem(this, url);
        }


        /// <summary>
        /// All three lists start empty. They change only when the table is filled and through
        /// remove and addItem.
        /// </summary>
        public AttachmentsPropertyDescriptor(com.daltedor.sharepoint.sidebar.properties.AttachmentsUIItem owner) : base(owner)
        {
            _originalUrls = new java.util.ArrayList();
            _urls = new java.util.ArrayList();
            _toAddPaths = new java.util.ArrayList();
        }

        public override bool showForMultipleItems()
        {
            return false;
        }

        /// <summary>
        /// Editable only when the owner item is a custom list item and the base rules also allow
        /// editing.
        /// </summary>
        public override bool isEditable()
        {
            return isCustomItem() && base.isEditable() ? true : false;
        }

        public override bool showInDisplayForm()
        {
            return isCustomItem() && base.showInDisplayForm() ? true : false;
        }

        /// <summary>
        /// Display form: the property value is taken as the array of attachment URLs. An empty
        /// array shows the label; otherwise a read-only table is built, with no remove column and
        /// no Remove menu entry.
        /// </summary>
        protected internal override global::org.eclipse.swt.widgets.Control createValueControlImpl(global::org.eclipse.swt.widgets.Composite parent, object propVal, com.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel.View view)
        {
            string[] urls = (string[]) propVal;
            if (urls.Length == 0)
            {
                return createNoAttachmentsLabel(parent);
            }

            _table = createTable(parent);
            createContents(urls, false);
            return _table;
        }

        /// <summary>
        /// JFace calls TableCellEditor.createControl, which builds the control through
        /// createCellControl; _editor is kept so remove and addItem can mark it dirty.
        /// </summary>
        protected internal override global::org.eclipse.jface.viewers.CellEditor createPropertyEditorImpl(global::org.eclipse.swt.widgets.Composite parent)
        {

            // table viewer
            _editor = new TableCellEditor(this, parent);
            return _editor;
        }

        /// <summary>
        /// Applies the edits after the form is submitted, and does nothing when isDirty is false.
        /// Otherwise it starts one operation. A delete operation runs when any original URL was
        /// removed; it also receives the originals, the current list and any upload data. An upload
        /// operation runs when only additions exist. A refresh of items runs when the upload data
        /// has no elements.
        /// </summary>
        public override void onAfterSubmit(com.daltedor.sharepoint.sidebar.properties.MultiViewItemsProperties itemProps, com.daltedor.common.OperationBase callingOp)
        {
            if (!isDirty().booleanValue())
            {
                return;
            }

            var viewPart = getViewPart();
            com.daltedor.sharepoint.view.CustomListItemViewItem item = (com.daltedor.sharepoint.view.CustomListItemViewItem)getOwner().getItem();
            // The operations receive a view item rebuilt from the owner item's refreshed document,
            // while the upload data below is built from getOwner().getItem().
            item = (com.daltedor.sharepoint.view.CustomListItemViewItem)item.createViewItem(item.getRefreshedDocument());

            // Null when no paths were picked; the upload branch below tests it with
            // JColl.hasElements.
            var toAdd = _toAddPaths.isEmpty()
                            ? null
                            : com.daltedor.sharepoint.sidebar.plugins.UploadFileData.createUploadFileData((string[])_toAddPaths.toArray(new string[0]), getOwner().getItem(), global::Obvaro.SDK.UploadMethod.SideBarUpload);

            if (shouldDelete())
            {
                new com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsDeleteOperation(viewPart, item, _originalUrls, _urls, toAdd).start();
            }
            else if (com.daltedor.common.collections.JColl.hasElements(toAdd))
            {
                new com.daltedor.sharepoint.sidebar.operations.ListItemAttachmentsUploadOperation(viewPart, item, toAdd).start();
            }
            else
            {
                new com.daltedor.sharepoint.sidebar.operations.RefreshOperation(viewPart, com.daltedor.sharepoint.sidebar.RefreshLevel.ItemsRefresh).start();
            }
        }


        /// <summary>
        /// Current entries as a string array, local paths included, in row order.
        /// </summary>
        private object getData()
        {
            return _urls.toArray(new string[0]);
        }

        /// <summary>
        /// Edit form: a right-aligned edit label that starts adding files, above either the
        /// editable table or the no-attachments label, depending on whether the current property
        /// value has elements. The container puts 3 pixels between them.
        /// </summary>
        private global::org.eclipse.swt.widgets.Control createCellControl(global::org.eclipse.swt.widgets.Composite c)
        {
            var container = new com.daltedor.common.controls.TightContainer(c, global::org.eclipse.swt.SWT.NONE);
            container.setVerticalSpacing(3);
            com.daltedor.sharepoint.sidebar.controls.ClickableLabel editLabel = new com.daltedor.sharepoint.sidebar.controls.ClickableLabel(container, global::org.eclipse.swt.SWT.NONE);
            editLabel.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.layout.GridData.HORIZONTAL_ALIGN_END));
            editLabel.setToolTipText(PropertyMessages.AddAttachments);
            editLabel.setImage(com.daltedor.common.FabricImages.IMAGE_EDIT_16.getImage());
            editLabel.addSelectionListener(new AttachmentsPropertyDescriptor.AddAttachmentSelectionListener(this));
            string[] value = (string[])getOwner().getPropertyValue();
            if (com.daltedor.common.collections.JColl.hasElements(value))
            {
                _table = createTable(container);
                createContents(value, true);
            }
            else
            {
                createNoAttachmentsLabel(container);
            }

            return container;
        }

        /// <summary>
        /// Removes the row at the table's selection index from _urls, _toAddPaths and the table,
        /// keeping them aligned. A row holding an http URL asks for confirmation first and stops
        /// unless the answer is Yes. A local path not yet uploaded gives a null URL here and is
        /// removed without asking.
        /// </summary>
        private void remove()
        {
            int index = _table.getSelectionIndex();
            if (index >= 0)
            {
                string url = getUrlForIndex(index);
                if (url != null && com.daltedor.common.JUIUtil.openQuestionMessageBox(getViewPart().getDocumentsDialogTitle(), com.daltedor.common.JTextUtil.format(SideBarMessages.AreYouSureDeleteOneDoc, new object[]{com.daltedor.common.JFileUtil.getFileName(url)}), getViewPart().getDialogsShell()) != global::org.eclipse.swt.SWT.YES)
                {
                    return;
                }

                // If the removed entry was picked in this session it also leaves the upload list,
                // so adding and then removing a file leaves nothing to upload.
                string removed = (string)_urls.remove(index);
                int pos = _toAddPaths.indexOf(removed);
                if (pos >= 0)
                {
                    _toAddPaths.remove(pos);
                }

                // The parent is captured before removal because disposeTable below sets _table to
                // null, and the layout call after it still needs this parent.
                var parent = _table.getParent();
                _table.remove(index);
                _editor.markDirty();

                // Removing the last row swaps the table for the placeholder label.
                if (_urls.isEmpty())
                {
                    disposeTable();
                }

                // Three levels above the table's parent is the same ancestor addItem reaches
                // through four getParent calls on the table, so the form resizes to the new row
                // count.
                parent.getParent().getParent().getParent().layout(true, true);
            }
        }

        /// <summary>
        /// Example: with one selected row holding a local path, AnySignle gives true (Remove),
        /// while Single and Multi give false because getSelectedItems returns null. Any other
        /// value, including an item without a rule, falls through to false.
        /// </summary>
        private bool isEnabled(global::org.eclipse.swt.widgets.MenuItem item)
        {
            var whenEnabled = (MenuEnablement)item.getData(MenuEnablementKey);
            if (whenEnabled == MenuEnablement.AnySignle)
            {
                return _table.getSelectionCount() == 1;
            }
            if (whenEnabled == MenuEnablement.Single)
            {
                return com.daltedor.common.collections.JColl.hasSingleElement(getSelectedItems());
            }
            if (whenEnabled == MenuEnablement.Multi)
            {
                return com.daltedor.common.collections.JColl.hasElements(getSelectedItems());
            }
            return false;
        }

        /// <summary>
        /// Starts an open operation for the one selected attachment; when getSingleElement returns
        /// null, nothing happens.
        /// </summary>
        private void open()
        {
            var attachment = (com.daltedor.sharepoint.view.IDownloadableItem)com.daltedor.common.collections.JColl.getSingleElement(getSelectedItems());
            if (attachment != null)
            {
                new com.daltedor.sharepoint.sidebar.operations.OpenDocumentOperation(getViewPart(), attachment).start();
            }
        }

        /// <summary>
        /// Copies the selected documents through CopyDocumentsAction; a null or empty selection
        /// does nothing.
        /// </summary>
        private void copyDocuments()
        {
            var documents = getSelectedItems();
            if (com.daltedor.common.collections.JColl.hasElements(documents))
            {
                new com.daltedor.sharepoint.sidebar.@internal.actions.CopyDocumentsAction(getViewPart(), documents).run();
            }
        }

        /// <summary>
        /// Copies links for the selected attachments; a null or empty selection does nothing.
        /// </summary>
        private void copyLinks()
        {
            var attachments = getSelectedItems();
            if (com.daltedor.common.collections.JColl.hasElements(attachments))
            {
                new com.daltedor.sharepoint.sidebar.@internal.actions.CopyLinkAction(getViewPart(), attachments).run();
            }
        }

        /// <summary>
        /// Copies addresses for the selected attachments; a null or empty selection does nothing.
        /// </summary>
        private void copyAddresses()
        {
            var attachments = getSelectedItems();
            if (com.daltedor.common.collections.JColl.hasElements(attachments))
            {
                new com.daltedor.sharepoint.sidebar.@internal.actions.CopyAddressAction(getViewPart(), true, attachments).run();
            }
        }

        /// <summary>
        /// Starts a save-as operation for the one selected attachment; when getSingleElement
        /// returns null, nothing happens.
        /// </summary>
        private void saveAs()
        {
            var attachment = (com.daltedor.sharepoint.view.IDownloadableItem)com.daltedor.common.collections.JColl.getSingleElement(getSelectedItems());
            if (attachment != null)
            {
                new com.daltedor.sharepoint.sidebar.operations.SaveAsOperation(getViewPart(), attachment).start();
            }
        }

        /// <summary>
        /// Runs before addItem: replaces the placeholder label with an empty edit-mode table, so
        /// rows can be appended. It does nothing when a table already exists or the label is
        /// disposed. Filling with an empty array adds no originals.
        /// </summary>
        private void disposeLabel()
        {
            if (_table == null && com.daltedor.common.JUIUtil.notDisposed(_noAttachments))
            {
                var parent = _noAttachments.getParent();
                com.daltedor.common.JUIUtil.safeDispose(_noAttachments);
                _table = createTable(parent);
                createContents(new string[0], true);
                parent.layout(true, true);
            }
        }

        /// <summary>
        /// Opens a multi-select file dialog and appends each picked file as a row and as a path to
        /// upload, skipping paths already picked. Cancelling while there are no rows restores the
        /// label, undoing disposeLabel. The flag is set before the blocking open call and cleared
        /// right after it returns.
        /// </summary>
        private void addItem()
        {
            com.daltedor.common.JUIUtil.SetCurrentDialogAsSystem(true);
            var dialog = new global::org.eclipse.swt.widgets.FileDialog(getViewPart().getDialogsShell(), global::org.eclipse.swt.SWT.OPEN | global::org.eclipse.swt.SWT.MULTI);
            dialog.setText(PropertyMessages.AddAttachments);
            var selected = dialog.open();
            com.daltedor.common.JUIUtil.SetCurrentDialogAsSystem(false);
            if (selected == null)
            {
                if (_urls.isEmpty())
                {
                    disposeTable();
                }
                return;
            }
            string path = dialog.getFilterPath();

            foreach (string fileName in dialog.getFileNames())
            {
                // The full path is the dialog's folder plus the file name; for example, folder
                // C:\docs and name a.txt give C:\docs\a.txt with the Windows separator.
                string tempLocalFile = path + global::java.io.File.separator + fileName;
                if (!_toAddPaths.contains(tempLocalFile))
                {
                    _toAddPaths.add(tempLocalFile);
                    addFileName(path + global::java.io.File.separator + fileName, fileName, true);
                    _editor.markDirty();
                }
            }

            // Lays out the form ancestor so the table grows to show the new rows.
            _table.getParent().getParent().getParent().getParent().layout(true, true);
        }

        /// <summary>
        /// Cell editor that only hosts the attachments control and carries no value: doGetValue
        /// returns null and doSetValue ignores its input. The edits stay in the descriptor's lists
        /// until onAfterSubmit, and markDirty is exposed publicly so the descriptor can flag
        /// changes.
        /// </summary>
        internal class TableCellEditor : global::org.eclipse.jface.viewers.CellEditor
        {
            private readonly AttachmentsPropertyDescriptor _descriptor;

            internal TableCellEditor(AttachmentsPropertyDescriptor descriptor, global::org.eclipse.swt.widgets.Composite parent) : base(parent)
            {
                _descriptor = descriptor;
            }

            protected internal override global::org.eclipse.swt.widgets.Control createControl(global::org.eclipse.swt.widgets.Composite parent)
            {
                return _descriptor.createCellControl(parent);
            }

            protected internal override object doGetValue()
            {
                return null;
            }

            protected internal override void doSetFocus()
            {
                // Focus goes to the whole container built by createCellControl.
                getControl().setFocus();
            }

            protected internal override void doSetValue(object value)
            {
            }

            public override void markDirty()
            {
                base.markDirty();
            }
        }
        /// <summary>
        /// Java-style enum of the three menu enablement rules, with ordinals 0, 1 and 2. isEnabled
        /// compares against these static instances by reference, and values returns a fresh copy so
        /// callers cannot change the internal array.
        /// </summary>
        internal sealed class MenuEnablement : global::java.lang.Enum
        {
            static MenuEnablement()
            {
                Single = new MenuEnablement(new string( new char[]{'S', 'i', 'n', 'g', 'l', 'e'}), 0);
                Multi = new MenuEnablement(new string( new char[]{'M', 'u', 'l', 't', 'i'}), 1);
                AnySignle = new MenuEnablement(new string( new char[]{'A', 'n', 'y', 'S', 'i', 'g', 'n', 'l', 'e'}), 2);
                _values = new MenuEnablement[]{Single, Multi, AnySignle};
            }

            private MenuEnablement(string str, int i) : base(str, i)
            {
            }
            public static MenuEnablement[] values()
            {
                MenuEnablement[] copy = new MenuEnablement[_values.Length];
                Array.Copy(_values, copy, _values.Length);
                return copy;
            }

            public static MenuEnablement valueOf(string str)
            {
                return (MenuEnablement)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<MenuEnablement>.Value, str);
            }

            public static MenuEnablement Single;
            public static MenuEnablement Multi;
            public static MenuEnablement AnySignle;
            private static MenuEnablement[] _values;
        }
        /// <summary>
        /// Drag source fed by getSelectedItems; dragging documents is offered only when that yields
        /// at least one item.
        /// </summary>
        private class AttachmentsDragSource : SideBarDragSource
        {
            public AttachmentsDragSource(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor, com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart, com.daltedor.common.dnd.DragSource dragSource)
            : base(viewPart, dragSource)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }
            protected internal override global::com.daltedor.sharepoint.view.IAccessibleItem[] getSelectetion()
            {
                return attachmentsPropertyDescriptor.getSelectedItems();
            }

            protected internal override bool isCopyDocumentsEnabled()
            {
                return com.daltedor.common.collections.JColl.hasElements(getSelectetion());
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        /// <summary>
        /// Gives each row an accessible name made of a message prefix and the file-name column.
        /// </summary>
        private class AttachmentsAccessibleAdapter : com.daltedor.common.TableAccessibleAdapter
        {
            private global::org.eclipse.swt.widgets.Table t;
            public AttachmentsAccessibleAdapter(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor, global::org.eclipse.swt.widgets.Table t)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
                this.t = t;
            }

            protected internal override global::org.eclipse.swt.widgets.Table getTable()
            {
                return t;
            }

            protected internal override string getText(global::org.eclipse.swt.widgets.TableItem item)
            {
                return PropertyMessages.AttachmentPrefix + item.getText(1);
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        /// <summary>
        /// Delete removes only in edit mode, and Enter or keypad Enter opens the selection. Ctrl+C
        /// copies files or links depending on DNDConfiguration and needs the state mask to be
        /// exactly Ctrl, so Ctrl+Shift+C does nothing. Any other key jumps to the first row whose
        /// name starts with the typed character.
        /// </summary>
        private class TableKeyListener : global::org.eclipse.swt.events.KeyAdapter
        {
            public TableKeyListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }
            public override void keyPressed(global::org.eclipse.swt.events.KeyEvent e)
            {
                switch (e.keyCode)
                {
                    case global::org.eclipse.swt.SWT.DEL:
                        if (attachmentsPropertyDescriptor._removeCol == null)
                        {
                            break;
                        }

                        attachmentsPropertyDescriptor.remove();
                        break;
                    case global::org.eclipse.swt.SWT.CR:
                    case global::org.eclipse.swt.SWT.KEYPAD_CR:
                        attachmentsPropertyDescriptor.open();
                        break;
                    // A plain c press breaks out here, so it never reaches the type-ahead in the
                    // default branch.
                    case 'c':
                        if (e.stateMask != global::org.eclipse.swt.SWT.CTRL)
                        {
                            break;
                        }

                        if ((com.daltedor.configurations.DNDConfiguration.DragFilesInsteadOfLinks).isTrue())
                        {
                            attachmentsPropertyDescriptor.copyDocuments();
                        }
                        else
                        {
                            attachmentsPropertyDescriptor.copyLinks();
                        }

                        break;
                    default:
                        // Type-ahead is case-sensitive through startsWith: typing r selects
                        // "report.pdf" but not "Report.pdf". Only the first match is shown and
                        // selected, replacing any earlier selection.
                        char keyChar = e.character;
                        foreach (global::org.eclipse.swt.widgets.TableItem item in attachmentsPropertyDescriptor._table.getItems())
                        {
                            if (global::java.lang.String.instancehelper_startsWith(item.getText(1), new global::java.lang.Character(keyChar).toString()))
                            {
                                attachmentsPropertyDescriptor._table.showItem(item);
                                attachmentsPropertyDescriptor._table.setSelection(item);
                                return;
                            }
                        }

                        break;
                }
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        /// <summary>
        /// Example: client width 300 and a scaled width of 30 in edit mode give the name column 300
        /// - 30 - 30 = 240; in display mode, with no remove column, it gets 270.
        /// </summary>
        private class ColumnResizeListener : global::org.eclipse.swt.events.ControlAdapter
        {

            private global::org.eclipse.swt.widgets.TableColumn col1;
            private int removeWidth;
            private global::org.eclipse.swt.widgets.TableColumn col2;
            public ColumnResizeListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor, global::org.eclipse.swt.widgets.TableColumn col1, int removeWidth, global::org.eclipse.swt.widgets.TableColumn col2)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
                this.col1 = col1;
                this.removeWidth = removeWidth;
                this.col2 = col2;
            }
            public override void controlResized(global::org.eclipse.swt.events.ControlEvent e)
            {
                col1.setWidth(removeWidth);
                if (attachmentsPropertyDescriptor._removeCol != null)
                {
                    attachmentsPropertyDescriptor._removeCol.setWidth(removeWidth);
                }

                col2.setWidth(attachmentsPropertyDescriptor._table.getClientArea().width - col1.getWidth() - (attachmentsPropertyDescriptor._removeCol == null?0:attachmentsPropertyDescriptor._removeCol.getWidth()));
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        private class OpenSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public OpenSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }
            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.open();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        private class CopyLinkSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public CopyLinkSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }
            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.copyLinks();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        private class CopyAddressSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public CopyAddressSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }
            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.copyAddresses();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        private class CopyDocumentSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public CopyDocumentSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }

            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.copyDocuments();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        private class SaveAsSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public SaveAsSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }

            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.saveAs();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        private class RemoveSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public RemoveSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }
            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.remove();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        /// <summary>
        /// A left click on empty space clears the selection; a left click on a row within the
        /// remove column's width from the right edge removes it. With client width 300 and a
        /// 30-pixel remove column, that means x greater than 270. A right click sets each menu
        /// item's enabled state and hides the menu when nothing is selected.
        /// </summary>
        private class SelectionMouseAdapter : global::org.eclipse.swt.events.MouseAdapter
        {
            public SelectionMouseAdapter(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }

            public override void mouseDown(global::org.eclipse.swt.events.MouseEvent me)
            {
                if (me.button == 1)
                {
                    var item = attachmentsPropertyDescriptor._table.getItem(new global::org.eclipse.swt.graphics.Point(me.x, me.y));
                    if (item == null)//clean selection
                    {
                        attachmentsPropertyDescriptor._table.deselectAll();
                    }
                    else if (attachmentsPropertyDescriptor._removeCol != null && me.x > attachmentsPropertyDescriptor._table.getClientArea().width - attachmentsPropertyDescriptor._removeCol.getWidth())
                    {
                        attachmentsPropertyDescriptor.remove();
                    }
                }
                else if (me.button == 3)
                {

                    // The menu is cached on the first right-click because setMenu(null) below
                    // would otherwise lose it; a later right-click with a selection puts the
                    // cached menu back.
                    if (_menu == null)
                    {
                        _menu = attachmentsPropertyDescriptor._table.getMenu();
                    }

                    if (attachmentsPropertyDescriptor._table.getSelectionCount() > 0)
                    {
                        var items = _menu.getItems();
                        foreach (var item in items)
                        {
                            item.setEnabled(attachmentsPropertyDescriptor.isEnabled(item));
                        }

                        attachmentsPropertyDescriptor._table.setMenu(_menu);
                    }
                    else
                    {
                        attachmentsPropertyDescriptor._table.setMenu(null);
                    }
                }
            }

            public override void mouseDoubleClick(global::org.eclipse.swt.events.MouseEvent me)
            {
                // A double-click opens the selected attachment through the same single-selection
                // check as the Open menu entry.
                attachmentsPropertyDescriptor.open();
            }

            global::org.eclipse.swt.widgets.Menu _menu;
            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
        /// <summary>
        /// Shows a hand cursor over a row's remove column and an arrow elsewhere, including
        /// everywhere in display mode. Each move first disposes any remove tooltip so it does not
        /// linger after the pointer leaves.
        /// </summary>
        private class RemoveCursorMouseMoveListener : global::org.eclipse.swt.events.MouseMoveListener
        {
            public RemoveCursorMouseMoveListener(AttachmentsPropertyDescriptor enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }

            private void  InitBlock(AttachmentsPropertyDescriptor enclosingInstance)
            {
                this._enclosingInstance = enclosingInstance;
            }


            public virtual void  mouseMove(global::org.eclipse.swt.events.MouseEvent me)
            {
                //clean tool tip
                com.daltedor.common.JUIUtil.safeDispose(_enclosingInstance._removeToolTip);
                global::org.eclipse.swt.widgets.TableItem item = _enclosingInstance._table.getItem(new global::org.eclipse.swt.graphics.Point(me.x, me.y));
                if (item != null && _enclosingInstance._removeCol != null)
                {
                    bool onDeleteColumn = me.x > _enclosingInstance._table.getClientArea().width - _enclosingInstance._removeCol.getWidth();
                    _enclosingInstance._table.setCursor(onDeleteColumn ? global::com.daltedor.sharepoint.sidebar.Constants.HAND_CURSOR : global::com.daltedor.sharepoint.sidebar.Constants.ARROW_CURSOR);
                }
                else
                {
                    _enclosingInstance._table.setCursor(global::com.daltedor.sharepoint.sidebar.Constants.ARROW_CURSOR);
                }
            }

            private AttachmentsPropertyDescriptor _enclosingInstance;
        }
        /// <summary>
        /// Hovering over a row's remove column shows an auto-hiding Remove tooltip at the pointer.
        /// toDisplay(0, 0) gives the table origin in screen coordinates, and the event's
        /// table-relative x and y are added to it.
        /// </summary>
        private class RemoveToolTipMouseTrackListener : global::org.eclipse.swt.events.MouseTrackAdapter
        {
            public RemoveToolTipMouseTrackListener(AttachmentsPropertyDescriptor enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }

            private void  InitBlock(AttachmentsPropertyDescriptor enclosingInstance)
            {
                this._enclosingInstance = enclosingInstance;
            }


            public override void  mouseHover(global::org.eclipse.swt.events.MouseEvent me)
            {
                //clean tool tip
                com.daltedor.common.JUIUtil.safeDispose(_enclosingInstance._removeToolTip);
                global::org.eclipse.swt.widgets.TableItem item = _enclosingInstance._table.getItem(new global::org.eclipse.swt.graphics.Point(me.x, me.y));
                if (item != null && _enclosingInstance._removeCol != null && me.x > _enclosingInstance._table.getClientArea().width - _enclosingInstance._removeCol.getWidth())
                {
                    _enclosingInstance._removeToolTip = new global::org.eclipse.swt.widgets.ToolTip(_enclosingInstance._table.getShell(), global::org.eclipse.swt.SWT.NONE);
                    _enclosingInstance._removeToolTip.setMessage(SideBarMessages.MenuRemove);
                    _enclosingInstance._removeToolTip.setAutoHide(true);
                    global::org.eclipse.swt.graphics.Point location = _enclosingInstance._table.toDisplay(0, 0);
                    _enclosingInstance._removeToolTip.setLocation(location.x + me.x, location.y + me.y);
                    _enclosingInstance._removeToolTip.setVisible(true);
                }
            }

            private AttachmentsPropertyDescriptor _enclosingInstance;
        }
        /// <summary>
        /// Downloadable view of one attachment URL for the open, copy, save and drag actions. The
        /// name is the file-name part of the URL, and the access URL is the escaped form whatever
        /// forOpenInBrowser is. The size is reported as -1, and the owner is the parent
        /// collection's item.
        /// </summary>
        private class AttachmentDownloadableItem : com.daltedor.sharepoint.view.IDownloadableItem.Adapter
        {
            public AttachmentDownloadableItem(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor, string str)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
                this.str = str;
            }
            public override string getName()
            {
                return com.daltedor.common.JFileUtil.getFileName(str);
            }

            public override string getAccessUrl(bool forOpenInBrowser)
            {
                return com.daltedor.common.JFileUtil.escapeUrl(str);
            }

            public override string getFullUrl()
            {
                return str;
            }

            public override long getSize()
            {
                return - 1;
            }

            public override com.daltedor.sharepoint.view.ViewItem getOwner()
            {
                return attachmentsPropertyDescriptor._owner.getParentCollection().getItem();
            }

            public override bool forceOpenLocally()
            {
                return false;
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
            private string str;
        }
        /// <summary>
        /// disposeLabel must run first so that an empty table with its listeners exists when
        /// addItem appends rows.
        /// </summary>
        private class AddAttachmentSelectionListener : global::org.eclipse.swt.events.SelectionAdapter
        {
            public AddAttachmentSelectionListener(AttachmentsPropertyDescriptor attachmentsPropertyDescriptor)
            {
                this.attachmentsPropertyDescriptor = attachmentsPropertyDescriptor;
            }

            public override void widgetSelected(global::org.eclipse.swt.events.SelectionEvent e)
            {
                attachmentsPropertyDescriptor.disposeLabel();
                attachmentsPropertyDescriptor.addItem();
            }

            AttachmentsPropertyDescriptor attachmentsPropertyDescriptor;
        }
    }
}
