/*
 * Supplies the share dialog with its state, texts and people search when sharing one or more
 * SharePoint view items. The constructor stores the items and the file share manager. When there
 * is at least one item, it also takes the first item's site principal manager and whether
 * invitations can be sent. init then reads the external-user setting and, for sites whose
 * configuration reports isAnyOneDriveSite, a social site's principal manager. postInit reads role,
 * invite and external-email flags from a list entry for the first item, reusing one given through
 * setCachedListEntry when it qualifies. searchPeopleOrCommunity combines those managers and flags
 * into a sorted, capped list of share targets, with the nested PrincipalTransformer and
 * TitleComparator converting and ordering results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs.viewmodels
{
	/// <summary>
	/// View model for the share dialog; it implements both the dialog's base contract and the
	/// generic widget view model, whose untyped getModel is satisfied near the end of the class by
	/// forwarding to the typed one.
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[]{"com.daltedor.sharepoint.sidebar.dialogs.ShareDialogBaseViewModel"})]
	public class SPShareDialogViewModel : global::java.lang.Object, ShareDialogBaseViewModel, com.daltedor.common.ui.widgets.ViewModel
	{
		// Share manager used for the capability checks, the full list-entry lookup in postInit and
		// the first attempt in searchPeopleOrCommunity.
		private com.daltedor.social.IFileShareManager _shareManager;

		// Entry set from outside through setCachedListEntry; getCachedListEntry only hands it out
		// for the first item, and postInit only reuses it when it carries the
		// PROP_CAN_ASSIGN_ROLES property.
		private global::com.daltedor.social.IListEntry _cachedListEntry;

		// Items being shared; index 0 alone decides the site, configuration, content node and
		// cached entry used throughout.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private com.daltedor.sharepoint.view.ViewItem[] _items;

		// Created in the constructor, so it is never null, and returned unchanged by both getModel
		// methods.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private ShareDialogModel _model;

		// Set only by init, for items whose configuration reports isAnyOneDriveSite and when a
		// social site is found; otherwise it stays null and search relies on the site manager
		// alone.
		private com.daltedor.social.IPrincipalManager _socialPrincipalManager;

		// Taken from the first item's site in the constructor; stays null when there are no items.
		private com.daltedor.social.IPrincipalManager _sitePrincipalManager;

		// Starts from the AllowShareExternalUsers configuration in init; postInit can only turn it
		// off. It decides the internal-only flag and the new-user fallback in
		// searchPeopleOrCommunity.
		private bool _allowExternalUsers;

		// Becomes true when postInit finds inviting possible, and can be changed afterwards
		// through setInvitePeople.
		private bool _invitePeople;

		// Starts as the share manager's CanSendInvitation capability; postInit can raise it to
		// true, so canInvitePeople can change between construction and the end of postInit.
		private bool _supportSendMessage;

		// Set only by postInit, together with _invitePeople, when inviting is possible.
		private bool _invitePeopleEnabled;

		// Computed in postInit from the entry's PROP_CAN_ASSIGN_ROLES value; false until then.
		private bool _permissionsEnabled;

		// Cap on search results; searchPeopleOrCommunity uses the same value 30 as a literal, both
		// per principal manager request and for the final list.
		private const int SearchResultsLimit = 30;

		// Compares by reference, not equality: the cached entry is returned only when items exist
		// and the argument is the very object at _items[0]. Any other item, or an empty item
		// array, yields null.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(333)]
		public virtual global::com.daltedor.social.IListEntry getCachedListEntry(com.daltedor.sharepoint.view.ViewItem item)
		{
			return !com.daltedor.common.collections.JColl.hasElements((global::System.Object[]) _items) || item != _items[0] ? null : _cachedListEntry;
		}

		[global::IKVM.Attributes.LineNumberTable(313)]
		public virtual ShareDialogModel getModel()
		{
			return _model;
		}

		// With a null or empty item array, the model and fields are still set up, so getModel and
		// getDialogTitle work, but no site manager is taken and send support stays false.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 125, 66, 233, 54, 236, 76, 104, 104, 110, 126, 151})]
		public SPShareDialogViewModel(com.daltedor.sharepoint.view.ViewItem[] items, com.daltedor.social.IFileShareManager shareManager)
		{
			_model = new ShareDialogModel();
			_items = items;
			this._shareManager = shareManager;
			if (!com.daltedor.common.collections.JColl.hasElements((global::System.Object[]) _items))
			{
				return;
			}
			// The principal manager is looked up by the string key "IPrincipalManager" on the
			// first item's site and cast; the other items' sites are not consulted.
			_sitePrincipalManager = (com.daltedor.social.IPrincipalManager) items[0].getSite().getManager("IPrincipalManager");
			_supportSendMessage = this._shareManager.isTrue("file.share.manager.CanSendInvitation");
		}

		// Joins the items' string forms with a bare comma and formats that into the title message;
		// two items A and B give "A,B".
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(80)]
		public virtual string getDialogTitle()
		{
			return com.daltedor.common.JTextUtil.format(ShareDialogMessages.ShareDialogTitle, com.daltedor.common.JTextUtil.join(",", (global::System.Object[]) _items));
		}

		// Like many members below, returns a fixed value; this dialog offers none of these
		// options, so the values only satisfy the base contract.
		[global::IKVM.Attributes.LineNumberTable(85)]
		public virtual string getSharingStatus()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(90)]
		public virtual string getExternalSharingStatus()
		{
			return null;
		}

		[global::IKVM.Attributes.LineNumberTable(95)]
		public virtual Image getExternalSharingStatusImage()
		{
			return null;
		}

		[global::IKVM.Attributes.LineNumberTable(99)]
		public virtual bool allowsShare()
		{
			return true;
		}

		[global::IKVM.Attributes.LineNumberTable(104)]
		public virtual string getAllowOthersToShareMessage()
		{
			return "";
		}

		// The values 1 and 2 are the ones getSharePermissionDisplayName names: 1 as reader, 2 as
		// editor.
		[global::IKVM.Attributes.LineNumberTable(109)]
		public virtual int[] getAvailablePermissions()
		{
			return new int[]{1, 2};
		}

		[global::IKVM.Attributes.LineNumberTable(114)]
		public virtual bool isAvailablePermissionsEnabled()
		{
			return _permissionsEnabled;
		}

		// Reflects _supportSendMessage, so the answer may change from false to true once postInit
		// has run.
		[global::IKVM.Attributes.LineNumberTable(119)]
		public virtual bool canInvitePeople()
		{
			return _supportSendMessage;
		}

		[global::IKVM.Attributes.LineNumberTable(124)]
		public virtual bool isInvitePeopleEnabled()
		{
			return _invitePeopleEnabled;
		}

		[global::IKVM.Attributes.LineNumberTable(129)]
		public virtual bool getInvitePeople()
		{
			return _invitePeople;
		}

		// Only records the choice; it does not change whether the invite option is enabled.
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 109, 129, 67, 104})]
		public virtual void  setInvitePeople(bool val)
		{
			_invitePeople = val;
		}

		// Offers a single scope, DIRECTORY_CENTER.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(139)]
		public virtual ShareDialogBaseViewModel.ShareWithScope[] getAvailableScopes()
		{
			return new ShareDialogBaseViewModel.ShareWithScope[]{ShareDialogBaseViewModel.ShareWithScope.DIRECTORY_CENTER};
		}

		[global::IKVM.Attributes.LineNumberTable(144)]
		public virtual string getCannotShareWithOwnerMessage()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(149)]
		public virtual string getCannotShareWithYourselfMessage()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(154)]
		public virtual string getEveryoneCanContribute()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(159)]
		public virtual string getPeopleOrCommunityOptionLabel()
		{
			return "";
		}

		// Maps the permission values from getAvailablePermissions to their labels; any other
		// value, including 0, returns null.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 101, 66, 115, 103, 103})]
		public virtual string getSharePermissionDisplayName(int access)
		{
			switch (access)
			{
				
				case 2: 
					return ShareDialogMessages.ShareFilesDialog_AsEditor;
				
				case 1: 
					return ShareDialogMessages.ShareFilesDialog_AsReader;
				
				default: 
					return null;
				
			}
		}

		[global::IKVM.Attributes.LineNumberTable(173)]
		public virtual string getSharePublicConfirmMessage()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(178)]
		public virtual string getSharePublicNotes()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(183)]
		public virtual string getShareWithListEmptyMessage()
		{
			return "";
		}

		[global::IKVM.Attributes.LineNumberTable(188)]
		public virtual string getShareWithPublicCommunityConfirmMessage()
		{
			return "";
		}

		// Returns early on a null or empty item array, leaving external users disallowed and no
		// social manager, so search then falls back to the site manager only.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"java.lang.Throwable"})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 94, 98, 110, 130, 109, 145, 117, 103, 157})]
		public virtual void init(IProgressMonitor monitor)
		{
			if (com.daltedor.common.collections.JColl.isNullOrEmpty((global::System.Object[]) _items))
			{
				return ;
			}
			_shareManager.isAvailable();
			_allowExternalUsers = com.daltedor.configurations.SocialConfiguration.AllowShareExternalUsers.isTrue();
			// Items whose configuration does not report isAnyOneDriveSite stop here and never get
			// a social principal manager.
			if (!_items[0].getConfiguration().isAnyOneDriveSite())
			{
				return ;
			}
			global::com.daltedor.contentlibrary.ContentSite socialSite = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialSite();
			// When no social site is found, the manager stays null and search uses the site
			// manager alone.
			_socialPrincipalManager = socialSite == null?(com.daltedor.social.IPrincipalManager) null:(com.daltedor.social.IPrincipalManager) socialSite.getManager("IPrincipalManager");
		}

		// Expects at least one item, since it reads _items[0] directly; meant to run after init,
		// because it can only narrow the _allowExternalUsers value init sets.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"java.lang.Throwable"})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 91, 162, 112, 113, 123, 120, 127, 33, 126, 116, 104})]
		public virtual void postInit(IProgressMonitor monitor)
		{
			com.daltedor.social.IListEntry cachedListEntry = getCachedListEntry(_items[0]);
			// A cached entry is reused only if it belongs to the first item and already carries
			// PROP_CAN_ASSIGN_ROLES; otherwise the full entry is fetched from the share manager
			// for the first item's content node.
			if (cachedListEntry == null || cachedListEntry.getSimpleProperty("PROP_CAN_ASSIGN_ROLES") == null)
			{
				cachedListEntry = _shareManager.getFullEntry(_items[0].getContentNode(), true);
			}
			_permissionsEnabled = com.daltedor.common.JTextUtil.isTrue(cachedListEntry.getStringProperty("PROP_CAN_ASSIGN_ROLES"), true);
			// Inviting is enabled when the entry reports PROP_CAN_SEND_INVITE as true, or when
			// sending is supported and the share manager allows sharing this entry, given the
			// first item's IsSkyDrive setting. canShare is only called when _supportSendMessage is
			// already true. All three flags are then set together.
			if (com.daltedor.common.JTextUtil.isTrue(cachedListEntry.getStringProperty("PROP_CAN_SEND_INVITE")) || (_supportSendMessage && _shareManager.canShare(cachedListEntry, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsSkyDrive.isTrue(_items[0].getConfiguration()))))
			{
				_invitePeople = true;
				_invitePeopleEnabled = true;
				_supportSendMessage = true;
			}
			// Only a PROP_ALLOW_EXTERNAL_EMAILS value read as false disables external users here;
			// nothing in this method re-enables them.
			if (com.daltedor.common.JTextUtil.isFalse(cachedListEntry.getStringProperty("PROP_ALLOW_EXTERNAL_EMAILS"), true))
			{
				_allowExternalUsers = false;
			}
		}

		// Fixed answers: no user is treated as author or as the current user, and any note length
		// is accepted.
		[global::IKVM.Attributes.LineNumberTable(219)]
		public virtual bool isAuthor(string userId)
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(224)]
		public virtual bool isCurrentUser(com.daltedor.social.ISharingAssignment shareWithEntry)
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(229)]
		public virtual bool isRequiredInitialization()
		{
			return true;
		}

		[global::IKVM.Attributes.LineNumberTable(234)]
		public virtual bool isShareNotesLenValid(string shareNotes)
		{
			return true;
		}

		[global::IKVM.Attributes.LineNumberTable(239)]
		public virtual bool isSharePublicOptionEnabled()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(244)]
		public virtual bool isSharedPublic()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(249)]
		public virtual bool limitPermissions(int selectedScope)
		{
			return false;
		}

		// Returns share targets for a typed term. It asks the share manager first and falls back
		// to merging both principal managers. The result is sorted by title and capped at 30, and
		// an empty array comes back when the term is too short or no principal manager exists.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 79, 130, 122, 136, 99, 127, 1, 100, 141, 112, 127, 1, 115, 111, 239, 70, 113, 126, 
			110, 120, 170, 141, 107, 107})]
		public virtual global::com.daltedor.social.ISharingAssignment[] searchPeopleOrCommunity(string term, ShareDialogBaseViewModel.ShareWithScope scope, bool fastList)
		{
			// The minimum of 3 characters matches getMinSuggestionLength: "jo" returns an empty
			// array, while "joh" goes on to search.
			if ((_socialPrincipalManager == null && _sitePrincipalManager == null) || global::java.lang.String.instancehelper_length(term) < 3)
			{
				return new global::com.daltedor.social.ISharingAssignment[0];
			}
			global::java.util.List list = null;
			com.daltedor.social.IFileShareManager fileShareManager = _shareManager;
			// The share manager is asked with the fixed scope "all", the term as prefix and fast
			// list off; internalOnly is true exactly when external users are not allowed.
			global::System.String scopeName = "all";
			global::System.String namePrefix = term;
			global::System.Boolean shareWithFastList = false;
			int noExternalUsers;
			if (!_allowExternalUsers)
			{
				noExternalUsers = 1;
			}
			else
			{
				noExternalUsers = 0;
			}
			global::System.Boolean internalOnly = noExternalUsers != 0;
			global::com.daltedor.social.ISharingAssignment[] shareWithMatch = fileShareManager.getShareWithMatch(scopeName, namePrefix, shareWithFastList, internalOnly);
			// A non-null answer from the share manager is used as is; null sends the search to the
			// principal managers instead.
			if (shareWithMatch != null)
			{
				list = com.daltedor.common.collections.JColl.collect((global::System.Object[]) shareWithMatch);
			}
			else
			{
				// Each present manager is asked for up to 30 principals beginning with the term; a
				// missing manager contributes an empty array, so the merge below needs no null
				// checks.
				global::com.daltedor.social.PrincipalData[] beginsWith = _sitePrincipalManager == null?new global::com.daltedor.social.PrincipalData[0]:_sitePrincipalManager.getBeginsWith(term, 30);
				global::com.daltedor.social.PrincipalData[] sourceArray = _socialPrincipalManager == null?new global::com.daltedor.social.PrincipalData[0]:_socialPrincipalManager.getBeginsWith(term, 30);
				// Merging through a HashSet drops principals that both managers return, as judged
				// by PrincipalData equality; the set's order does not matter because the list is
				// sorted afterwards.
				java.util.HashSet @object = new java.util.HashSet(global::java.util.Arrays.asList((global::System.Object[]) beginsWith));
				@object.addAll(global::java.util.Arrays.asList((global::System.Object[]) sourceArray));
				list = com.daltedor.common.collections.JColl.collect(@object, (global::com.daltedor.common.collections.Transformer) new SPShareDialogViewModel.PrincipalTransformer(this));
				// When external users are allowed and nothing matched, a term containing character
				// code 64 anywhere but the last position becomes a new entry: "a@b" qualifies
				// (index 1 is less than 2), while "ab@" does not (index 2 is not less than 2).
				if (_allowExternalUsers && list.isEmpty() && global::java.lang.String.instancehelper_indexOf(term, 64) != -1 && global::java.lang.String.instancehelper_indexOf(term, 64) < global::java.lang.String.instancehelper_length(term) - 1)
				{
					// The new assignment uses the raw term both as its identifier and in the last
					// constructor argument, and is marked IsNewUser so it can be told apart from
					// directory results.
					com.daltedor.social.SharingAssignment sharingAssignment = new com.daltedor.social.SharingAssignment(term, 2, 1, 2, null, term);
					sharingAssignment.Properties.setProperty("IsNewUser", (global::System.Object) "true");
					list.add(sharingAssignment);
				}
			}
			// Sorting happens before the cap, so the 30 entries kept are the first by title. With
			// both managers returning 30 each, up to 60 merged entries are cut to 30.
			global::java.util.Collections.sort(list, (global::java.util.Comparator) new SPShareDialogViewModel.TitleComparator(this));
			if (list.size() > 30)
			{
				// subList is a view over the sorted list; the toArray call below copies it into
				// the returned array.
				list = list.subList(0, 30);
			}
			return (global::com.daltedor.social.ISharingAssignment[]) list.toArray(new global::com.daltedor.social.ISharingAssignment[0]);
		}

		[global::IKVM.Attributes.LineNumberTable(288)]
		public virtual com.daltedor.social.ISharingAssignment[] getRecentSharedWith()
		{
			return null;
		}

		[global::IKVM.Attributes.LineNumberTable(293)]
		public virtual bool showAllowOthersToShareCheckbox()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(298)]
		public virtual bool showEveryoneCanContributeChekbox()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(303)]
		public virtual bool showEveryoneCanContributeChekboxWhenSharePublic()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(308)]
		public virtual bool showSharingNotesTextbox()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(318)]
		public virtual bool isSharePublicOptionVisible()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(323)]
		public virtual bool isShareWithNoOneOptionVisible()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(328)]
		public virtual bool isFileNotExists()
		{
			return false;
		}

		// Must be called before postInit for the entry to be reused there; only an entry that
		// getCachedListEntry accepts for the first item is ever read back.
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 58, 130, 104})]
		public virtual void  setCachedListEntry(global::com.daltedor.social.IListEntry cachedEntry)
		{
			_cachedListEntry = cachedEntry;
		}

		[global::IKVM.Attributes.LineNumberTable(343)]
		public virtual string getDisplayNameSuffix(com.daltedor.social.ISharingAssignment entry)
		{
			return "";
		}

		// Chooses the icon by principal type: 1 gives the user icon, 5 the group icon, and 2 or
		// any other value the email icon.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 55, 66, 159, 5, 142, 142, 142})]
		public virtual Image getSharingAssignmentIcon(com.daltedor.social.ISharingAssignment share)
		{
			switch (share.PrincipalType)
			{
				
				case 1: 
					return com.daltedor.common.FabricImages.User_NUMBER_16.getImage();
				
				case 5: 
					return com.daltedor.common.FabricImages.Group_16.getImage();
				
				case 2: 
					return com.daltedor.common.FabricImages.Email_16.getImage();
				
				default: 
					return com.daltedor.common.FabricImages.Email_16.getImage();
				
			}
		}

		// The same minimum length that searchPeopleOrCommunity checks before searching.
		[global::IKVM.Attributes.LineNumberTable(362)]
		public virtual int getMinSuggestionLength()
		{
			return 3;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(367)]
		public virtual string getAccessDenyMessage()
		{
			return com.daltedor.sharepoint.sidebar.SideBarMessages.AccessDenyMessage;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(372)]
		public virtual string getNoOneOptionLabel()
		{
			return ShareDialogMessages.ShareDialog_Label_NoOne;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(377)]
		public virtual string getPublicOptionLabel()
		{
			return ShareDialogMessages.ShareFilesDialog_PublicVisibleToEveryone;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(382)]
		public virtual string getCannotShareWithPublicCommunityMessage()
		{
			return ShareDialogMessages.ShareDialog_CannotShareWithPublicCommunity;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(387)]
		public virtual string getPrivateSharingNote()
		{
			return ShareDialogMessages.ShareDialog_Note_PrivateSharing;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(392)]
		public virtual string getNoResultFoundMessage()
		{
			return ShareDialogMessages.NoResultFound;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(397)]
		public virtual string getShareWithLabel()
		{
			return ShareDialogMessages.ShareDialog_Label_Share_With;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(402)]
		public virtual string getSharingMessageLabel()
		{
			return ShareDialogMessages.ShareDialog_Label_Message;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(407)]
		public virtual string getRemoveTooltip()
		{
			return ShareDialogMessages.ShareDialog_Remove;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(412)]
		public virtual string getSearchDirectoryOptionText()
		{
			return ShareDialogMessages.SearchDirectory;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(417)]
		public virtual string getShareButtonText()
		{
			return ShareDialogMessages.ShareDialog_ShareButtonText;
		}

		[global::IKVM.Attributes.LineNumberTable(422)]
		public virtual bool hasInternal()
		{
			return true;
		}

		[global::IKVM.Attributes.LineNumberTable(427)]
		public virtual string getAnyChangesNote()
		{
			return null;
		}
		
		// Satisfies the generic view model contract by returning the same ShareDialogModel
		// instance as the typed getModel.
		[global::IKVM.Attributes.HideFromJava]
		global::System.Object com.daltedor.common.ui.widgets.ViewModel.getModel()
		{
			return getModel();
		}
		
		// Converts a principal returned by a principal manager into a share target for the search
		// list.
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lcom/daltedor/social/PrincipalData;Lcom/daltedor/social/ISharingAssignment;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, "searchPeopleOrCommunity", "(Ljava.lang.String;Lcom.daltedor.sharepoint.sidebar.dialogs.ShareDialogBaseViewModel$ShareWithScope;Z)[Lcom.daltedor.social.ISharingAssignment;")]
		internal class PrincipalTransformer : global::java.lang.Object, com.daltedor.common.collections.Transformer
		{
			/// <summary>
			/// Reference to the view model that created this transformer.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal SPShareDialogViewModel outer;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 75, 66, 124, 120})]
			public virtual com.daltedor.social.ISharingAssignment transform(com.daltedor.social.PrincipalData val)
			{
				// Carries over account name, principal type and display name, with the fixed
				// values 1 and 2 in the second and fourth positions; the email travels separately
				// in the PROP_EMAIL property.
				com.daltedor.social.SharingAssignment sharingAssignment = new com.daltedor.social.SharingAssignment(val.AccountName, 1, val.PrincipalType, 2, val.DisplayName, null);
				sharingAssignment.Properties.setProperty("PROP_EMAIL", (global::System.Object) val.Email);
				return sharingAssignment;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 142, 98, 232, 161, 9})]
			internal PrincipalTransformer(SPShareDialogViewModel spsdvm)
			{
				outer = spsdvm;
			}
			
			/// <summary>
			/// Untyped entry point used by JColl.collect; it casts to PrincipalData, so any other
			/// element type fails with a cast exception.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumber(1)]
			public virtual global::System.Object transform(global::System.Object obj)
			{
				return transform((com.daltedor.social.PrincipalData) obj);
			}
		}
		
		// Orders share targets by their Title, using Utils.compareStrings with a third argument of
		// true.
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/daltedor/social/ISharingAssignment;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, "searchPeopleOrCommunity", "(Ljava.lang.String;Lcom.daltedor.sharepoint.sidebar.dialogs.ShareDialogBaseViewModel$ShareWithScope;Z)[Lcom.daltedor.social.ISharingAssignment;")]
		internal class TitleComparator : global::java.lang.Object, global::java.util.Comparator
		{
			/// <summary>
			/// Reference to the view model that created this comparator.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal SPShareDialogViewModel outer;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]{159, 142, 98, 232, 161, 22})]
			internal TitleComparator(SPShareDialogViewModel spsdvm)
			{
				outer = spsdvm;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(280)]
			public virtual int compare(com.daltedor.social.ISharingAssignment item1, com.daltedor.social.ISharingAssignment item2)
			{
				return com.daltedor.utils.Utils.compareStrings(item1.Title, item2.Title, true);
			}
			
			/// <summary>
			/// Untyped entry point used by Collections.sort; it casts both arguments, so the list
			/// must hold only ISharingAssignment objects.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumber(1)]
			public virtual int compare(global::System.Object obj1, global::System.Object obj2)
			{
				return compare((com.daltedor.social.ISharingAssignment) obj1, (com.daltedor.social.ISharingAssignment) obj2);
			}
			
			/// <summary>
			/// The Comparator default methods below forward to the shared default implementations,
			/// with this title comparator as the base ordering.
			/// </summary>
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator reversed()
			{
				return global::java.util.Comparator.__DefaultMethods.reversed(this);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
			}
			
			/// <summary>
			/// Equality falls back to java.lang.Object equality for this instance, since this class
			/// defines no equality of its own.
			/// </summary>
			bool global::java.util.Comparator.equals(global::System.Object a)
			{
				return global::java.lang.Object.instancehelper_equals(this, a);
			}
		}
	}
}
