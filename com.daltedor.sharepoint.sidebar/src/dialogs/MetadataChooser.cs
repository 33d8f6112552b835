/*
 * Shows an upload dialog where the user picks a content type from the folder's list and, for
 * single uploads, edits the destination name, with an optional comment box. The constructor reads
 * the configured comment column names and builds an encoded copy of each. createDialogArea offers
 * the comment box only when the folder's library defines a matching field. The selection listener
 * then enables or disables that box per content type and fills in the description. buttonPressed
 * copies the typed values into fields before the dialog closes, and the get* methods return them
 * afterwards.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.utils;
    using com.daltedor.contentlibrary;
    using com.daltedor.contentlibrary.metadata;
    using com.daltedor.sharepoint.sidebar.extensions;
    using java.lang;
    using org.eclipse.jface.dialogs;
    using org.eclipse.swt;
    using org.eclipse.swt.events;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.widgets;

    using Obvaro.SDK;

    /// <summary>
    /// Extends the content type chooser with a name box and a comment box. The comment column's
    /// display label and internal name are found by matching field definitions at runtime.
    /// </summary>
    public class MetadataChooser : DocumentTypeChooser
    {
        private List _list;
        private org.eclipse.swt.widgets.Text _commentTxt;
        private string _name;
        private string _comment;
        private org.eclipse.swt.widgets.Text _nameTxt;
        private Folder _folder;
        private IUploadItemData _item;
        private bool _isMultiUpload;
        /// <summary>
        /// Starts empty and is set only when fieldExists finds a match, so it holds the internal
        /// name from the most recent successful match.
        /// </summary>
        private string _commentsColumnName;
        /// <summary>
        /// Starts as the generic comment label; a successful match replaces it with the field's
        /// display name plus a colon.
        /// </summary>
        private string _commentsColumnDisplayName;
        private string[] _commentsColumnNames;
        /// <summary>
        /// Parallel to _commentsColumnNames: the entry at each index is the encoded form of the
        /// name at the same index.
        /// </summary>
        private string[] _encodedCommentsColumnNames;

        public MetadataChooser(Shell shell, Folder folder, IUploadItemData item, bool isMulti)
            : base(shell, folder)
        {
            this._folder = folder;
            this._item = item;
            this._isMultiUpload = isMulti;
            this._commentsColumnName = "";
            this._commentsColumnDisplayName = DialogMessages.MetadataChooserComment;
           
            // The configured list may be null; a fixed single-name list is used in that case, so
            // later loops never see null.
            this._commentsColumnNames = ExtensionsHelper.getConfigurationProvider().getUploadConfiguration().getCommentsColumnNameValue();
            if (this._commentsColumnNames == null)
            {
                this._commentsColumnNames = new string[] { "Comments" };
            }

            this._encodedCommentsColumnNames = new string[this._commentsColumnNames.Length];

            for (int index = 0; index < this._encodedCommentsColumnNames.Length; index++)
            {
                // Both the raw and the encoded spellings are kept, because a field may be defined
                // under either one.
                this._encodedCommentsColumnNames[index] = Utils.encodeFieldName(this._commentsColumnNames[index]);
            }

        }

        public override int open()
        {
            // Forwards to the base overload with true, so callers of the parameterless open get
            // that behavior.
            return this.open(true);
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setText(DialogMessages.MetadataChooserDialogTitle);
            newShell.setImage(null);
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite composite = new Composite(parent, SWT.NONE);
            GridLayout gridLayout = new GridLayout();
            gridLayout.numColumns = 1;
            gridLayout.marginTop = JUIUtil.scale(5);
            gridLayout.marginWidth = JUIUtil.scale(10);
            gridLayout.verticalSpacing = JUIUtil.scale(10);
            composite.setLayout(gridLayout);


            GridData gridData = new GridData();
            gridData.widthHint = JUIUtil.scale(300);
            gridData.heightHint = JUIUtil.scale(45); 


            Label title = new Label(composite, 0x40);
            title.setText(DialogMessages.DocumentTypeChooserTitle);
            title.setLayoutData(gridData);


            Label typeLabel = (Label)JUIUtil.setBoldFont(new Label(composite, 0x40)); //0x40 - Label.Wrap
            typeLabel.setText(DialogMessages.DocumentTypeChooserDocumentType);

            this._list = new List(composite, 0x4 | 0x200 | 0x800);
            GridData listGridData = new GridData(GridData.FILL, GridData.FILL, true, true);
            listGridData.widthHint = JUIUtil.scale(300);
            listGridData.heightHint = JUIUtil.scale(109);
            this._list.setLayoutData(listGridData);

            // Sorting must happen before this loop. That way list positions,
            // _defaultContentTypeIndex and the array index read in buttonPressed all refer to the
            // same order.
            if (this._contentTypes != null)
            {
                // Check configuration setting for sorting content types list
                if (ExtensionsHelper.getConfigurationProvider().getUploadConfiguration().getOrderContentTypesAlphabetically())
                {
                    JColl.sort(this._contentTypes);
                }

                for (int index = 0; index < this._contentTypes.Length; ++index)
                {
                    this._list.add(this._contentTypes[index].getName());
                    // If several content types are marked default, the last one in list order
                    // wins. If none is, the index keeps whatever value it already had.
                    if (this._contentTypes[index].isDefault())
                    {
                        this._defaultContentTypeIndex = index;
                    }
                }
            }

            Label descriptionLabel = (Label)JUIUtil.setBoldFont(new Label(composite, 0x40));
            descriptionLabel.setText(DialogMessages.DocumentTypeChooserDescription);
            descriptionLabel.setLayoutData(this.createTextGridData());

            Label descriptionValueLabel = new Label(composite, 0x40);
            descriptionValueLabel.setLayoutData(this.createTextGridData());

            // The name box exists only for single uploads, so _nameTxt stays null for
            // multi-uploads and getAlternativeName then returns null.
            if (!this._isMultiUpload)
            {
                Label nameLabel = (Label)JUIUtil.setBoldFont(new Label(composite, 0x40));
                nameLabel.setText(DialogMessages.MetadataChooserName);
                nameLabel.setLayoutData(this.createTextGridData());

                this._nameTxt = new org.eclipse.swt.widgets.Text(composite, 0x4 | 0x800);
                // Pre-filled with the destination name minus its extension, so the user edits only
                // the base name.
                this._nameTxt.setText(JFileUtil.getFileNameWithoutExtension(this._item.DestinationName));
                this._nameTxt.setToolTipText(DialogMessages.MetadataChooserNameToolTip);
                this._nameTxt.setLayoutData(this.createTextGridData());
            }

            // Raw names are tried first and encoded names only if none match. A match also sets
            // the comment label and column name that are used just below.
            if (this.FieldExists(this._folder, this._commentsColumnNames) || this.FieldExists(this._folder, this._encodedCommentsColumnNames))
            {
                Label commentLabel = (Label)JUIUtil.setBoldFont(new Label(composite, 0x40));
                // _commentsColumnDisplayName was just overwritten by the successful FieldExists
                // call, so the label shows the library field's own display name.
                commentLabel.setText(this._commentsColumnDisplayName);
                GridData commentGridData = new GridData();
                commentGridData.widthHint = JUIUtil.scale(300);
                commentGridData.heightHint = JUIUtil.scale(45); 
                this._commentTxt = new org.eclipse.swt.widgets.Text(composite, 0x40 | 0x200 | 0x800);
                this._commentTxt.setToolTipText(DialogMessages.MetadataChooserCommentToolTip);
                this._commentTxt.setLayoutData(commentGridData);
            }

            // The key listeners form a focus cycle of name, comment, list and back to name. They
            // read the chooser's fields when a key is pressed, so a box that was never created is
            // skipped.
            if (this._nameTxt != null)
            {
                this._nameTxt.addKeyListener(new NameKeyListener(this));
            }

            if (this._commentTxt != null)
            {
                this._commentTxt.addKeyListener(new CommentKeyListener(this));
            }

            this._list.addKeyListener(new ListKeyListener(this));

            SelectionAdapter selectionListener = new ContentTypeSelectionListener(this, descriptionValueLabel);
            this._list.addSelectionListener(selectionListener);
            // Selecting programmatically fires no selection event. notifyListeners runs the
            // listener once by hand, so the description and comment enablement match the default
            // type on first display.
            this._list.select(this._defaultContentTypeIndex);
            this._list.notifyListeners(SWT.Selection, null);
            this._list.showSelection();
            return composite;
        }

        protected internal override void buttonPressed(int buttonId)
        {
            // In JFace, 0 and 1 are the OK and Cancel button ids. Values are captured here because
            // the widgets are disposed once the dialog closes.
            if (buttonId == 0)
            {
                this._name = this._nameTxt == null ? null : this._nameTxt.getText();
                // The comment is trimmed but the name is not; each becomes null when its box was
                // never created.
                this._comment = this._commentTxt == null ? null : String.instancehelper_trim(this._commentTxt.getText());
                if (this._contentTypes != null)
                {
                    // The array index equals the list position because the list was filled from
                    // this array in the same order.
                    this._contentType = this._contentTypes[this._list.getSelectionIndex()];
                }
                this.okPressed();
            }
            else if (1 == buttonId)
            {
                this.cancelPressed();
            }
        }

        public virtual string getAlternativeName()
        {
            // Null until OK is pressed, and always null for a multi-upload.
            return this._name;
        }

        public virtual string getComment()
        {
            return this._comment;
        }

        public virtual string getCommentsColumnName()
        {
            // Returns an empty string if no field ever matched. Otherwise it returns the internal
            // name from the last match, which may come from the library or from the most recently
            // selected content type.
            return this._commentsColumnName;
        }

        /// <summary>
        /// Each call returns a new GridData, since SWT layout data should not be shared between
        /// controls.
        /// </summary>
        private GridData createTextGridData()
        {
            GridData gridData = new GridData(GridData.FILL, GridData.FILL, true, true);
            gridData.widthHint = JUIUtil.scale(300);
            return gridData;
        }

        private bool FieldExists(Folder folder, string[] fieldNames)
        {
            // A folder without a library counts as having no comment field, so the comment box is
            // not created.
            ContentLibrary library = folder.getLibrary();
            if (library != null)
            {
                return this.fieldExists(library.getFieldsDefinition(), fieldNames);
            }
            return false;
        }

        private bool fieldExists(FieldDefinition[] fds, string[] fieldNames)
        {
            // Fields are scanned in definition order and the first field matching any name wins.
            // Each name is compared without case against the display name, name and internal name.
            // For example, configured name "comments" matching a field with display name
            // "Comments" and internal name "Cmts" gives the label "Comments:" and column name
            // "Cmts".
            foreach (FieldDefinition fd in fds)
            {
                foreach (string fieldName in fieldNames)
                {
                    if (String.instancehelper_equalsIgnoreCase(fieldName, fd.getDisplayName())
                        || (String.instancehelper_equalsIgnoreCase(fieldName, fd.getName())
                        || (String.instancehelper_equalsIgnoreCase(fieldName, fd.getInternalName()))))
                    {
                        // This is a side effect of what looks like a query: every successful check
                        // rewrites the label text and the column name returned by
                        // getCommentsColumnName.
                        this._commentsColumnDisplayName = fd.getDisplayName() + ":";
                        this._commentsColumnName = fd.getInternalName();
                        return true;
                    }
                }
            }
            return false;
        }

        private bool fieldExists(ContentType ct, string[] fieldNames)
        {
            return this.fieldExists(ct.getFieldsDefinition(), fieldNames);
        }

        private class NameKeyListener : KeyAdapter
        {
            private readonly MetadataChooser _chooser;

            internal NameKeyListener(MetadataChooser chooser)
            {
                this._chooser = chooser;
            }

            public override void keyPressed(KeyEvent e)
            {
                // Tab and Enter both move to the comment box. doit is cleared so the key does
                // nothing else; if there is no comment box, focus stays where it is.
                if (e.keyCode == SWT.TAB || e.keyCode == SWT.CR)
                {
                    e.doit = false;
                    if (this._chooser._commentTxt != null)
                    {
                        this._chooser._commentTxt.setFocus();
                    }
                }
            }
        }

        private class CommentKeyListener : KeyAdapter
        {
            private readonly MetadataChooser _chooser;

            internal CommentKeyListener(MetadataChooser chooser)
            {
                this._chooser = chooser;
            }

            public override void keyPressed(KeyEvent e)
            {
                // Only Tab is intercepted here, so Enter still reaches the comment box itself.
                if (e.keyCode == SWT.TAB)
                {
                    e.doit = false;
                    this._chooser._list.setFocus();
                }
            }
        }

        private class ListKeyListener : KeyAdapter
        {
            private readonly MetadataChooser _chooser;

            internal ListKeyListener(MetadataChooser chooser)
            {
                this._chooser = chooser;
            }

            public override void keyPressed(KeyEvent e)
            {
                // Tab and Enter are always consumed. In a multi-upload there is no name box, so
                // focus stays on the list.
                if (e.keyCode == SWT.TAB || e.keyCode == SWT.CR)
                {
                    e.doit = false;
                    if (this._chooser._nameTxt != null)
                    {
                        this._chooser._nameTxt.setFocus();
                    }
                }
            }
        }

        private class ContentTypeSelectionListener : SelectionAdapter
        {
            private readonly MetadataChooser _chooser;
            private readonly Label _descriptionLabel;

            internal ContentTypeSelectionListener(MetadataChooser chooser, Label descriptionLabel)
            {
                this._chooser = chooser;
                this._descriptionLabel = descriptionLabel;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                // With no content types there is nothing to describe, and the index lookup below
                // would fail, so the handler returns early.
                if (JColl.isNullOrEmpty((object[])this._chooser._contentTypes))
                {
                    return;
                }

                // The selection also updates the base class's current content type, so it tracks
                // the user's choice before OK is pressed.
                this._chooser._contentType = this._chooser._contentTypes[this._chooser._list.getSelectionIndex()];
                string description = this._chooser._contentType.getDescription();
                // An empty or missing description falls back to the type's name, so the label is
                // never left blank.
                if (description == null || description.Length == 0)
                {
                    description = this._chooser._contentType.getName();
                }

                int maxCharacters = JUIUtil.calculateNofCharacters(this._descriptionLabel, 55);
                // The tooltip carries the full text wrapped to the computed width, while the label
                // shows it shortened to that width.
                this._descriptionLabel.setToolTipText(JTextUtil.wrapToSingleLineString(description, maxCharacters));
                this._descriptionLabel.setText(JTextUtil.shorten(description, maxCharacters));

                if (this._chooser._commentTxt != null)
                {
                    // The check is repeated per content type because the library may have the
                    // field while the chosen type does not. A match here also overwrites the
                    // comment column name.
                    bool commentFieldExists = this._chooser.fieldExists(this._chooser._contentType, this._chooser._commentsColumnNames)
                        || this._chooser.fieldExists(this._chooser._contentType, this._chooser._encodedCommentsColumnNames);
                    this._chooser._commentTxt.setEnabled(commentFieldExists);
                    this._chooser._commentTxt.setToolTipText(commentFieldExists ? DialogMessages.MetadataChooserCommentToolTip : DialogMessages.MetadataChooserCommentToolTipDoesNotExist);
                }
            }
        }
    }
}
