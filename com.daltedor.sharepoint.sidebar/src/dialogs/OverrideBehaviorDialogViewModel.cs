/*
 * Holds the state behind an upload-conflict dialog: a destination name, an overwrite flag and a
 * change comment, seeded from one upload item's destination folder, name and conflicts. Validation
 * runs the trimmed name through an emptiness check, the site's length limit, an optional file-name
 * validator and a lookup of existing content in the target folder. Subclasses supply the
 * change-comment settings. A small membership-request dialog also builds its title from a
 * community name.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using java.lang;
using IllegalStateException = java.lang.IllegalStateException;
using IndexOutOfBoundsException = java.lang.IndexOutOfBoundsException;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;
using Date = java.util.Date;
using UploadItemData=Obvaro.SDK.IUploadItemData;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Subclasses must say whether the change-comment field shows, and give its title and maximum
    /// length. Every other member has a default that can be overridden.
    /// </summary>
    public abstract class OverrideBehaviorDialogViewModel
    {
        private bool multiFile;
        private bool overwrite;
        /// <summary>
        /// Starts as the upload item's destination name and is replaced through setDestinationName.
        /// validateDestinationName reads it through the getter, so an override of
        /// getDestinationName changes what gets validated.
        /// </summary>
        private string destinationName;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Folder targetFolder;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private UploadItemData uploadedItem;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ISiteConfiguration siteConfig;
        private bool versionedLib;
        private string changeComment;
        /// <summary>
        /// Null until getConflictColumns first runs, then reused for the life of this instance.
        /// </summary>
        private TableVisibleColumn[] conflictsTableModel;


        [LineNumberTable(147)]
        public virtual string getChangeComment()
        {
            return changeComment;
        }

        public virtual void setChangeComment(string newComment)
        {
            this.changeComment = newComment;
        }

        public abstract bool getShowChangeComment();

        public abstract string getChangeCommentTitle();

        public abstract int getChangeCommentTextMaxLength();

        [LineNumberTable(143)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getDialogTitle()
        {
            return SideBarMessages.UploadDocumentsTitle;
        }

        [LineNumberTable(91)]
        public virtual string getDestinationName()
        {
            return this.destinationName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string validateDestinationName()
        {
            // The name is trimmed before every check. A value of only spaces therefore counts as
            // empty, and surrounding spaces don't count toward the length limit.
            string text = this.getDestinationName();
            if (text != null)
            {
                text = String.instancehelper_trim(text);
            }
            bool noName = !JTextUtil.hasText(text);
            string result;
            if (noName)
            {
                result = SideBarMessages.YouMustSpecifyValidFileName;
            }
            else
            {
                // The limit is the site's string setting, parsed with int.MaxValue given as the
                // fallback. For example, a trimmed name of 11 characters against a limit of 10
                // yields FileNameTooLong.
                string numText = ((IPropertiesBase)this.targetFolder.getSite()).getString("site.FolderNameMaxLength");

                if (String.instancehelper_length(text) > JTextUtil.invParseInt(numText, int.MaxValue))
                {
                    result = SideBarMessages.FileNameTooLong;
                }
                else
                {
                    IInputValidator inputValidator = ResourceProvider.instance(targetFolder).geFileNameValidator(targetFolder.getSite());
                    if (inputValidator != null)
                    {
                        // A validator message is returned at once, so the conflict lookup is
                        // skipped when the validator rejects the name.
                        string error = inputValidator.isValid(text);
                        if (error != null)
                        {
                            return error;
                        }
                    }
                    // Conflicts are looked up under the name as converted by
                    // createLegalFolderName, while the message below still shows the trimmed text.
                    ContentNode[] contentNodes = this.targetFolder.getContentNodes(this.targetFolder.createLegalFolderName(text), true);
                    if (JColl.hasElements(contentNodes))
                    {
                        result = this.getConflictMessage(text, contentNodes);
                    }
                    else
                    {
                    	result = null;
                    }
                }
            }
            // Null means the name passed every check. Otherwise the result is the first failure,
            // tested in the order empty, too long, validator, conflict.
            return result;
        }

        /// <summary>
        /// The default ignores the conflicting nodes and only formats the name into the message.
        /// Overrides receive the nodes as well.
        /// </summary>
        [LineNumberTable(164)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getConflictMessage(string docName, ContentNode[] conflicts)
        {
            return JTextUtil.escapeFormat(SideBarMessages.ExistingDocumentLocal, new object[]
            {
                docName
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TableVisibleColumn[] getConflictColumns()
        {
            // The four columns are built on the first call and the same array is returned
            // afterwards, so callers share one instance.
            bool cached = this.conflictsTableModel != null;
            TableVisibleColumn[] result;
            if (cached)
            {
                result = this.conflictsTableModel;
            }
            else
            {
                string[] array = new string[]
                {
                    "Name",
                    "CreatedBy",
                    "Modified",
                    "FileSize"
                };
                this.conflictsTableModel = new TableVisibleColumn[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    string columnName = array[i];
                    ListColumn listColumn = new ListColumn(columnName, true);
                    // Each column is bound to the target folder's library. targetFolder is
                    // assigned only in the constructor, so the cached columns keep matching it.
                    this.conflictsTableModel[i] = new TableVisibleColumn(listColumn, this.targetFolder.getLibrary());
                }
                result = (this.conflictsTableModel);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isNewVersionOptionEnabled()
        {
            // All three must hold: the disabled reason is null or empty (the base always returns
            // null), the conflicts are not folders, and the upload item's overwrite action is not
            // CreateNew.
            return JTextUtil.IsNullOrEmpty(this.getNewVersionOptionDisabledReason()) && !FolderItem.ItemsAreFolders(this.getTargetConflicts()) && !uploadedItem.OverwriteAction.Equals(Obvaro.SDK.OverwriteAction.CreateNew);
        }

        [LineNumberTable(86)]
        public virtual ISiteConfiguration getSiteConfiguration()
        {
            return this.siteConfig;
        }

        [LineNumberTable(76)]
        public virtual UploadItemData getUploadItem()
        {
            return this.uploadedItem;
        }

        [LineNumberTable(81)]
        public virtual Folder getTargetFolder()
        {
            return this.targetFolder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OverrideBehaviorDialogViewModel(bool multiFile, bool versionedLib, bool overwrite, UploadItemData uploadedItem, ISiteConfiguration siteConfig)
        {
        	this.multiFile = multiFile;
            this.uploadedItem = uploadedItem;
            // uploadedItem must be assigned before this line because getTargetConflicts reads it.
            // A requested overwrite is turned off when the conflicting items are folders.
            this.overwrite = overwrite && !FolderItem.ItemsAreFolders(this.getTargetConflicts());
            this.targetFolder = UploadFilesAdapter.getDestinationFolder(uploadedItem);
            destinationName = UploadFilesAdapter.getDestinationName(uploadedItem);
            this.versionedLib = versionedLib;
            this.siteConfig = siteConfig;
        }

        [LineNumberTable(71)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContentNode[] getTargetConflicts()
        {
            return UploadFilesAdapter.getUploadConflicts(this.uploadedItem);
        }

        [LineNumberTable(127)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getOverwriteOptionText()
        {
            // Versioned libraries word the option as adding a new version rather than overwriting
            // the selection.
            return this.versionedLib ? SideBarMessages.AddNewVersionToSelected : SideBarMessages.OverwriteSelected;
        }

        [LineNumberTable(61)]
        public virtual bool isOverwrite()
        {
            return this.overwrite;
        }

        [LineNumberTable(132)]
        public virtual string getNewVersionOptionDisabledReason()
        {
            // isNewVersionOptionEnabled treats a null or empty reason as permission, so subclasses
            // return text here to disable the option.
            return null;
        }

        [LineNumberTable(56)]
        public virtual bool isMultiFile()
        {
            return this.multiFile;
        }

        public virtual void setDestinationName(string destinationName)
        {
            this.destinationName = destinationName;
        }

        public virtual void setOverwrite(bool overwrite)
        {
            this.overwrite = overwrite;
        }
    }

    /// <summary>
    /// A Send button, no icon and a visible text field, titled with the community the request is
    /// for.
    /// </summary>
    public class RequestMembershipDialog : ComicsTextPostDialog
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string _entityTitle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RequestMembershipDialog(Shell shell, Point absoluteCoordinates, string communityTitle) : base(shell, absoluteCoordinates)
        {
            this._entityTitle = communityTitle;
        }

        [LineNumberTable(22)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string getOkLabel()
        {
            return DialogMessages.Send;
        }

        [LineNumberTable(27)]
        protected internal override Image getIcon()
        {
            return null;
        }

        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string getTitle()
        {
            // For a community titled Marketing, the title is the RequestMembership text followed
            // by ": Marketing".
            return new StringBuilder(String.valueOf((object)DialogMessages.RequestMembership)).append(":").append(" ").append(this._entityTitle).toString();
        }

        [LineNumberTable(37)]
        protected internal override bool initTextVisible()
        {
            return true;
        }
    }


}
