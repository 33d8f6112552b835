/*
 * Supplies the contents and behaviour of the sharing-details dialog for one document or folder by
 * filling in the base view model's hooks. The constructor reads the site configuration from the
 * view item and decides team-site mode from it. init then loads the full list entry and its
 * sharing assignments through the file share manager and wraps them in an InitSharingState, which
 * the dialog reads back through getCurrentSharingState. Most other members derive table cells,
 * icons, permission options, messages and flags from that entry and from each assignment's Access
 * and PrincipalType values. _listEntry and _sharingState are assigned only in init, so members
 * that read them depend on init having run first.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs.viewmodels {
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using System;

public class SPSharingDetailsDialogViewModel : SharingDetailsDialogViewModel {

    
    /// <summary>
    /// The full entry loaded in init and null before it. allowsShare, allowsRemoveShare,
    /// getExtraContentLinkUrl, onShareViewModel and getSharedWithManyText (through getListEntry)
    /// all read it.
    /// </summary>
    private com.daltedor.social.IListEntry _listEntry;

    
    /// <summary>
    /// Taken from the view item in the constructor. It feeds team-site detection, allowsShare and
    /// getResourceProvider.
    /// </summary>
    private com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _siteConfig;

    
    /// <summary>
    /// Built in init and handed out by getCurrentSharingState; it stays null until init has run.
    /// </summary>
    private ISharingState _sharingState;

    
    /// <summary>
    /// True unless SiteHelper reports the configuration as the current user's OneDrive. It selects
    /// the single-column table, the buttons bar and the stricter removal rule.
    /// </summary>
    private bool _isTeamSite;

    
    [LineNumberTable(new byte[] {
        159, 81, 98, 104, 115
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string getSharedWithManyText(com.daltedor.sharepoint.view.ViewItem item)
    {
        com.daltedor.social.IListEntry iListEntry = this.getListEntry();
        // The entry's PROP_MORETHANCANBESHOWN property goes through JTextUtil.isTrue with false as
        // the second argument. Only a true result yields the "more people than can be shown"
        // message, and any other result gives an empty string.
        int num = com.daltedor.common.JTextUtil.isTrue(iListEntry.getStringProperty("PROP_MORETHANCANBESHOWN"), false) ? 1 : 0;
        return num != 0 ? com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_ShareWithMorePepleWeCanShow : "";
    }

    
    [LineNumberTable((ushort)127)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getSharingAssignmentDisplayName(com.daltedor.social.ISharingAssignment share)
    {
        // The assignment's Title is shown unchanged. getConfirmRemoveMessage inserts the same text
        // into the single-removal prompt.
        return share.Title;
    }

    
    [LineNumberTable(new byte[] {
        159, 118, 66, 127, 11, 103, 103, 103,
        170
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string getPermissionString(com.daltedor.social.ISharingAssignment share)
    {
        // Maps the assignment's own Access to a label: 2 is can-edit, 1 is can-view, 3 is owner,
        // and 6 is the custom access level. Every other value gives "", so for example Access 4
        // shows an empty permission cell.
        return ((share.Access != 2) ? ((share.Access != 1) ? ((share.Access != 3) ? ((share.Access != 6) ? "" : com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getSharingAssignmentCustomAccessLevel(share)) : com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Permission_Owner) : com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Permission_CanView) : com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Permission_CanEdit);
    }

    
    [LineNumberTable(146)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string getSharingAssignmentCustomAccessLevel(com.daltedor.social.ISharingAssignment share)
    {
        // nullToEmpty turns a missing custom level into "" rather than null. For Access 6 with no
        // CustomAccessLevel, the permission label is therefore empty.
        return com.daltedor.common.JTextUtil.nullToEmpty(share.CustomAccessLevel);
    }

    
    [LineNumberTable(new byte[] {
        159, 94, 66, 104, 105, 127, 2, 99
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool isSameUser(com.daltedor.social.ISharingAssignment shareWithEntry, string userId)
    {
        // The comparison ignores case. If it fails and userId contains '|', the part after the
        // first '|' is compared instead, so userId "a|b|c" is checked against Id "b|c".
        string id = shareWithEntry.Id;
        bool same = java.lang.String.instancehelper_equalsIgnoreCase(userId, id);
        // userId is dereferenced here, so callers must pass a non-null id whenever the first
        // comparison fails.
        if (!same && userId.Contains("|"))
        {
            return java.lang.String.instancehelper_equalsIgnoreCase(userId.Substring(userId.IndexOf('|') + 1), id);
        }
        return same;
    }

    
    [LineNumberTable((ushort)201)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string getCurrentUserName()
    {
        // The site's user display name is what isCurrentUser compares against assignment Ids
        // through isSameUser.
        return com.daltedor.sharepoint.sidebar.SiteHelper.getUserDisplayName(this._viewItem.getSite());
    }

    
    [LineNumberTable((ushort)272)]
    public override com.daltedor.social.IListEntry getListEntry()
    {
        // Returns the entry cached by init, so callers get null before init.
        return _listEntry;
    }

    
    [LineNumberTable(new byte[] {
        159, 115, 98, 127, 6, 103, 103, 103,
        170
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string getPermissionString(int access, com.daltedor.social.ISharingAssignment share)
    {
        // Uses the same mapping as the one-argument overload, but on an explicit access value.
        // getAvailableOptions uses it to label the can-view and can-edit choices whatever the
        // assignment currently holds.
        return ((access != 2) ? ((access != 1) ? ((access != 3) ? ((access != 6) ? "" : com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getSharingAssignmentCustomAccessLevel(share)) : com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Permission_Owner) : com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Permission_CanView) : com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Permission_CanEdit);
    }

    
    [LineNumberTable(new byte[] {
        159, 70, 66, 136, 106, 104, 101, 105,
        113, 114, 240, 61, 226, 69, 105, 105,
        117, 19, 194
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual BaseTableDialogViewModel.SelectOption[] getAvailableOptions(com.daltedor.social.ISharingAssignment share)
    {
        // The option values 1, 2 and 6 are the same Access codes used for labels, so selecting an
        // option carries the code itself.
        int access = share.Access;
        // Assignments with PrincipalType 5 never offer options, whatever their access value.
        if (share.PrincipalType == 5)
        {
            return new BaseTableDialogViewModel.SelectOption[0];
        }
        // A custom level (6) offers three choices: the custom label, pre-selected, followed by
        // can-view and can-edit, neither selected.
        if (access == 6)
        {
            return new BaseTableDialogViewModel.SelectOption[3]
            {
            new BaseTableDialogViewModel.SelectOption(6, com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getPermissionString(share), true),
            new BaseTableDialogViewModel.SelectOption(1, com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getPermissionString(1, share), false),
            new BaseTableDialogViewModel.SelectOption(2, com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getPermissionString(2, share), false)
            };
        }
        // Any access other than 1, 2 or 6, for example owner (3), returns an empty array, so no
        // choices are offered.
        if (access != 2 && access != 1)
        {
            return new BaseTableDialogViewModel.SelectOption[0];
        }
        // With Access 2 this yields [can-view unselected, can-edit selected]; with Access 1 the
        // selection flips.
        return new BaseTableDialogViewModel.SelectOption[2]
        {
        new BaseTableDialogViewModel.SelectOption(1, com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getPermissionString(1, share), access == 1),
        new BaseTableDialogViewModel.SelectOption(2, com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getPermissionString(2, share), access == 2)
        };
    }

    
    [LineNumberTable(new byte[] {
        159, 130, 66, 106, 114, 152
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SPSharingDetailsDialogViewModel(com.daltedor.sharepoint.view.ViewItem item)
        : base(item)
    {
        // Must run before the next line, because team-site detection reads _siteConfig.
        this._siteConfig = this._viewItem.getConfiguration();
        this._isTeamSite = !com.daltedor.sharepoint.sidebar.SiteHelper.isCurrentUserOneDrive(this._siteConfig);
    }

    
    [LineNumberTable((ushort)56)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool allowsShare()
    {
        // The decision is delegated to the file share manager. It receives the cached entry plus a
        // flag read from the site configuration.
        return _fileShareManager.canShare(_listEntry, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbb.isTrue(_siteConfig));
    }

    
    [LineNumberTable(new byte[] {
        159, 127, 97, 67
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool allowsRemoveShare(bool isDialogButton)
    {
        // Outside team-site mode removal is always allowed. In team-site mode it needs all three:
        // a dialog-button call, a loaded entry and a true PROP_CAN_REMOVE_SHARE. The null check
        // comes before the property read, so a call before init returns false instead of
        // dereferencing null.
        if (this._isTeamSite && (!isDialogButton || this._listEntry == null || !com.daltedor.common.JTextUtil.isTrue(this._listEntry.getStringProperty("PROP_CAN_REMOVE_SHARE"))))
        {
            return false;
        }
        return true;
    }

    
    [Signature("(Ljava/util/List<Lcom/daltedor/social/ISharingAssignment;>;)Ljava/lang/String;")]
    [LineNumberTable(new byte[] {
        159, 126, 130, 106, 110, 115, 103, 110,
        41, 169
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getConfirmRemoveMessage(java.util.List shares)
    {
        // Exactly one selected assignment gets a specific message. An empty list or two or more
        // assignments fall through to the multiselect text.
        if (shares.size() == 1)
        {
            com.daltedor.social.ISharingAssignment iSharingAssignment = (com.daltedor.social.ISharingAssignment)shares.get(0);
            // The comparison is case-sensitive and is made on the literal, so a null Id simply
            // does not match. The "all-shared-users" id gets the stop-all-sharing confirmation
            // instead of a named one.
            if ("all-shared-users".Equals(iSharingAssignment.Id))
            {
                return com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_ConfirmStopAllSharing;
            }
            return com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_ConfirmRemoveShare, new object[] { this.getSharingAssignmentDisplayName(iSharingAssignment) });
        }
        return com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_ConfirmRemoveShareMultiselect;
    }

    
    [LineNumberTable(78)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getCreatedBy()
    {
        // Only DocumentItem is tested. Every other view item goes through the FolderItem cast, so
        // the item must be one of these two types.
        return this._viewItem is com.daltedor.sharepoint.view.DocumentItem ? ((com.daltedor.sharepoint.view.DocumentItem)this._viewItem).getCreatedBy() : ((com.daltedor.sharepoint.view.FolderItem)this._viewItem).getCreatedBy();
    }

    
    [LineNumberTable((ushort)83)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override string getDialogTitle()
    {
        // The view item's name is substituted into the title message.
        return com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Title, new object[] { this._viewItem.getName() });
    }

    
    [LineNumberTable(new byte[] {
        159, 120, 66, 105, 106, 8
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string[] getTableRowValues(com.daltedor.social.ISharingAssignment share)
    {
        // The two cells line up with the base table's columns. The permission label sits at index
        // 1, which matches getOptionsColumnIndex.
        return new string[2]
        {
            share.Title,
            com.daltedor.sharepoint.sidebar.dialogs.viewmodels.SPSharingDetailsDialogViewModel.getPermissionString(share)
        };
    }

    
    [LineNumberTable((ushort)122)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override com.daltedor.sharepoint.sidebar.extensions.IResourceProvider getResourceProvider()
    {
        // Resources are resolved through the site configuration read in the constructor.
        return com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance(this._siteConfig);
    }

    
    [LineNumberTable(new byte[] {
        159, 109, 66, 159, 5, 142, 142, 142
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override global::org.eclipse.swt.graphics.Image getSharingAssignmentIcon(com.daltedor.social.ISharingAssignment share)
    {
        // PrincipalType 5 gets the share icon and 2 gets the combo icon. Type 1 and every unlisted
        // value fall back to the person icon.
        switch (share.PrincipalType)
        {
        case 1:
            return global::com.daltedor.common.FabricImages.PERSON_20.getImage();
        case 5:
            return global::com.daltedor.common.FabricImages.SHARE_20.getImage();
        case 2:
            return global::com.daltedor.common.FabricImages.COMBO_20.getImage();
        default:
            return global::com.daltedor.common.FabricImages.PERSON_20.getImage();
        }
    }

    
    [LineNumberTable((ushort)151)]
    public override ISharingState getCurrentSharingState()
    {
        // Null until init creates the state object.
        return _sharingState;
    }

    
    [LineNumberTable((ushort)156)]
    public override string getVersion()
    {
        return null;
    }

    
    [LineNumberTable((ushort)161)]
    public override bool hasManagePermissions(com.daltedor.social.ISharingAssignment listEntry)
    {
        return true;
    }

    
    [LineNumberTable(new byte[] {
        159, 101, 130, 126, 147, 238, 71
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void init(global::org.eclipse.core.runtime.IProgressMonitor monitor)
    {
        // The entry is loaded first because getSharedWith takes it as input. The state object
        // keeps a reference to this view model, so its status text is computed when it is asked
        // for.
        this._listEntry = this._fileShareManager.getFullEntry(this._viewItem.getContentNode(), false);
        com.daltedor.social.ISharingAssignment[] sharedWith = this._fileShareManager.getSharedWith(this._listEntry);
        this._sharingState = new InitSharingState(this, sharedWith);
    }

    
    [LineNumberTable(new byte[] {
        159, 97, 98, 127, 18
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isAuthor(com.daltedor.social.ISharingAssignment shareWithEntry)
    {
        // The creator's info comes from whichever of the two item types the view item is. A null
        // creator makes isAuthor return false.
        com.daltedor.contentlibrary.UserInfo userInfo = (!(this._viewItem is com.daltedor.sharepoint.view.DocumentItem)) ? ((com.daltedor.sharepoint.view.FolderItem)this._viewItem).getCreatedByInfo() : ((com.daltedor.sharepoint.view.DocumentItem)this._viewItem).getCreatedByInfo();
        if (userInfo != null && this.isSameUser(shareWithEntry, userInfo.getAccountName()))
        {
            return true;
        }
        return false;
    }

    
    [LineNumberTable((ushort)187)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isCurrentUser(com.daltedor.social.ISharingAssignment shareWithEntry)
    {
        // Matching uses isSameUser, so a '|'-prefixed name can still match a bare assignment Id.
        return this.isSameUser(shareWithEntry, this.getCurrentUserName());
    }

    
    [LineNumberTable((ushort)206)]
    public override bool showOwnerLabel()
    {
        return false;
    }

    
    [LineNumberTable((ushort)211)]
    public override void setAllowOthersToShare(bool allowOthersToShare)
    {
    }

    
    [LineNumberTable((ushort)215)]
    public override bool showAllowOthersToShareButton()
    {
        return false;
    }

    
    [LineNumberTable((ushort)220)]
    public override bool isAllowOthersToShareEnabled(ISharingState data)
    {
        return false;
    }

    
    [LineNumberTable((ushort)225)]
    public override bool showAllowSharingOutsideOrganization()
    {
        return false;
    }

    
    [LineNumberTable((ushort)230)]
    public override bool isAllowSharingOutsideOrganizationEnabled(ISharingState data)
    {
        return false;
    }

    
    [LineNumberTable((ushort)235)]
    public override string allowSharingOutsideOrganizationText()
    {
        return null;
    }

    
    [LineNumberTable((ushort)240)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getAddButtonText()
    {
        return com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Button_Add;
    }

    
    [LineNumberTable((ushort)252)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool supportsExtraContentLink()
    {
        // Decided by the file share manager's "file.share.manager.SupportsPermissionsUrl" setting.
        return this._fileShareManager.isTrue("file.share.manager.SupportsPermissionsUrl");
    }

    
    [LineNumberTable((ushort)257)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getExtraContentLinkText()
    {
        return com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_AdvancedLinkText;
    }

    
    [LineNumberTable((ushort)262)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getExtraContentLinkTooltip()
    {
        return com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_AdvancedLinkTooltip;
    }

    
    [LineNumberTable((ushort)267)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getExtraContentLinkUrl()
    {
        // The cached entry must be a SharedListEntry. The URL comes from that entry's
        // getPermissionsUrl.
        return ((com.daltedor.social.SharedListEntry)this._listEntry).getPermissionsUrl();
    }

    
    [LineNumberTable((ushort)277)]
    protected internal override int getOptionsColumnIndex()
    {
        // Index 1 is the permission cell produced by getTableRowValues.
        return 1;
    }

    
    [LineNumberTable(new byte[] {
        159, 72, 130, 127, 4, 41
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override BaseTableDialogViewModel.Column[] getTableColumns()
    {
        // Outside team-site mode the base class columns are kept. Team sites get a single "Shared
        // with" column instead.
        if (!this._isTeamSite)
        {
            return base.getTableColumns();
        }
        return new BaseTableDialogViewModel.Column[1]
        {
            new BaseTableDialogViewModel.Column(400, com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.SharingDetailsDialog_Column_SharedWith)
        };
    }

    
    [LineNumberTable((ushort)308)]
    public override bool useButtonsBar()
    {
        // The buttons bar follows team-site mode, the same flag that gates allowsRemoveShare.
        return this._isTeamSite;
    }

    
    [LineNumberTable((ushort)313)]
    protected internal override bool isReadOnly()
    {
        return false;
    }

    
    [LineNumberTable(new byte[] {
        159, 63, 130, 105, 116
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onShareViewModel(ShareDialogBaseViewModel viewModel)
    {
        // Passes the already-loaded entry to an SPShareDialogViewModel through setCachedListEntry.
        // Any other view model type is left untouched.
        if (viewModel is SPShareDialogViewModel)
        {
            ((SPShareDialogViewModel)viewModel).setCachedListEntry(this._listEntry);
        }
    }

    
    [Modifiers(Modifiers.Protected | Modifiers.Synthetic | Modifiers.Bridge)]
    [LineNumberTable((ushort)1)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected internal override BaseTableDialogViewModel.SelectOption[] getAvailableOptions(object obj)
    {
        // Bridge overload: casts the argument to ISharingAssignment, so any other object type
        // makes the cast fail, then delegates to the typed version.
        return this.getAvailableOptions((com.daltedor.social.ISharingAssignment)obj);
    }

    
    /// <summary>
    /// Holds the assignments fetched in init, set once by the constructor. Status text is not
    /// stored: each call asks the owning view model, which reads its cached entry.
    /// </summary>
    [EnclosingMethod(null, "init", "(Lorg.eclipse.core.runtime.IProgressMonitor;)V")]
    internal class InitSharingState : java.lang.Object, ISharingState {
        
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal SPSharingDetailsDialogViewModel _viewModel;
        
        [Modifiers(Modifiers.Final | Modifiers.Private | Modifiers.Synthetic)]
        private com.daltedor.social.ISharingAssignment[] _sharedWith;
        
        [LineNumberTable(new byte[] {
            159, 142, 98, 239, 160, 168
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal InitSharingState(SPSharingDetailsDialogViewModel viewModel, com.daltedor.social.ISharingAssignment[] sharedWith)
        {
            this._viewModel = viewModel;
            this._sharedWith = sharedWith;
        }

        
        [LineNumberTable((ushort)171)]
        public virtual com.daltedor.social.ISharingAssignment[] getSharedWithList()
        {
            // Returns the array given to the constructor itself, not a copy.
            return this._sharedWith;
        }

        
        [LineNumberTable((ushort)172)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSharingStatusText(com.daltedor.sharepoint.view.ViewItem item)
        {
            // The item is passed on to getSharedWithManyText.
            return this._viewModel.getSharedWithManyText(item);
        }

        
        [LineNumberTable((ushort)173)]
        public virtual bool isAllowOthersToShare()
        {
            return false;
        }

        
        [LineNumberTable((ushort)174)]
        public virtual bool isPublic()
        {
            return false;
        }
    }
}
}
