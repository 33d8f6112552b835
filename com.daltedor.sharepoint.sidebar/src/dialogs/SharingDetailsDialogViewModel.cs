/*
 * Backs a sharing-details dialog by keeping an editable, change-tracked copy of an item's
 * shared-with list, built from the state that subclasses supply. getSharingState creates and seeds
 * the tracking list on its first non-read-only call. It then returns a wrapper whose shared-with
 * list reads from that tracking list, so edits made through addShare, addShares, update and
 * removeShares appear in the dialog. Callers read getAddedShares, getModifiedShares and
 * getRemovedShares to learn what changed. When useButtonsBar is true, removals are kept in a
 * separate array instead of the tracking list.
 */
using System;
using IKVM.Attributes;
using com.daltedor.social;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.utils;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.operations;
using org.eclipse.jface.window;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using _Assembly = System.Reflection.Assembly;
using _Attribute = System.Attribute;
using _String = System.String;
using _Type = System.Type;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public abstract class SharingDetailsDialogViewModel : BaseTableDialogViewModel
	{
		/// <summary>
		/// Null until getSharingState runs in non-read-only mode. addShares, update and the
		/// tracking path of removeShares use it directly, so they expect getSharingState to have
		/// run first.
		/// </summary>
		[Signature("Lcom/daltedor/common/collections/TrackingStateList<Lcom/daltedor/social/ISharingAssignment;>;")]
		private TrackingStateList _shareWithList;
		
		/// <summary>
		/// Holds the last array passed to removeShares in buttons-bar mode. Each call replaces it
		/// rather than merging, and it stays null until the first such call.
		/// </summary>
		private ISharingAssignment[] _stopSharingEntries;
		
		/// <summary>
		/// Set only when addShare's share dialog is confirmed with OK.
		/// </summary>
		private string _shareMessage;
		
		private bool _sendEmail;
		
		public abstract IListEntry getListEntry();
		
		public abstract bool showAllowOthersToShareButton();
		
		public abstract bool showAllowSharingOutsideOrganization();
		
		public abstract bool allowsRemoveShare(bool b);
		
		public abstract string getCreatedBy();
		
		public abstract string getVersion();
		
		public abstract bool supportsExtraContentLink();
		
		public abstract string getExtraContentLinkText();
		
		public abstract string getExtraContentLinkTooltip();
		
		public abstract bool isAuthor(ISharingAssignment isa);
		
		public abstract bool hasManagePermissions(ISharingAssignment isa);
		
		public abstract bool isCurrentUser(ISharingAssignment isa);
		
		public abstract string allowSharingOutsideOrganizationText();
		
		public abstract string[] getTableRowValues(ISharingAssignment isa);
		
		public abstract Image getSharingAssignmentIcon(ISharingAssignment isa);
		
		public abstract bool isAllowOthersToShareEnabled(ISharingState iss);
		
		public abstract bool isAllowSharingOutsideOrganizationEnabled(ISharingState iss);
		
		public abstract string getExtraContentLinkUrl();
		
		public abstract void setAllowOthersToShare(bool b);
		
		public abstract ISharingState getCurrentSharingState();
		
		public abstract bool allowsShare();
		
		public abstract string getSharingAssignmentDisplayName(ISharingAssignment isa);
		
		public abstract string getAddButtonText();
		
		[LineNumberTable(new byte[]
		{
			
			159, 96, 130, 105, 
			
			105, 28
		})]
		public virtual ISharingAssignment[] getAddedShares()
		{
			// Passing a zero-length typed array makes toArray return an ISharingAssignment array.
			// Before tracking starts the result is an empty array, not null.
			return (_shareWithList != null) ? ((ISharingAssignment[])((object[])_shareWithList.getAdded().toArray(new ISharingAssignment[0]))) : new ISharingAssignment[0];
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 94, 98, 105, 
			
			105, 28
		})]
		public virtual ISharingAssignment[] getModifiedShares()
		{
			return (_shareWithList != null) ? ((ISharingAssignment[])((object[])_shareWithList.getModified().toArray(new ISharingAssignment[0]))) : new ISharingAssignment[0];
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 92, 66, 105, 
			
			136, 105, 105, 28
		})]
		public virtual ISharingAssignment[] getRemovedShares()
		{
			// In buttons-bar mode, removals bypass the tracking list, so this returns the stored
			// array as is, which may be null.
			if (useButtonsBar())
			{
				return _stopSharingEntries;
			}
			return (_shareWithList != null) ? ((ISharingAssignment[])((object[])_shareWithList.getRemoved().toArray(new ISharingAssignment[0]))) : new ISharingAssignment[0];
		}
		
		[LineNumberTable((ushort)117)]
		public virtual bool getSendEmail()
		{
			return _sendEmail;
		}
		
		[LineNumberTable((ushort)122)]
		public virtual string getShareMessage()
		{
			return _shareMessage;
		}
		
		[LineNumberTable((ushort)224)]
		public virtual bool isSharingDetailsChanged()
		{
			return false;
		}
		
		[LineNumberTable((ushort)223)]
		public virtual bool isItemInvalidationRequired()
		{
			return false;
		}
		
		[LineNumberTable((ushort)51)]
		public virtual bool showOwnerLabel()
		{
			return true;
		}
		
		[LineNumberTable((ushort)38)]
		public virtual bool useButtonsBar()
		{
			// Decides whether removeShares and getRemovedShares use the separate removal array or
			// the tracking list.
			return false;
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 119, 98, 120, 124, 163, 127, 5, 
			
			109, 104, 105, 205, 125, 109, 109, 131
		})]
		public virtual bool addShare(Shell dialogShell)
		{
			IPropertiesBase site = (IPropertiesBase)this._viewItem.getSite();
			// For sites with the PropIsOffice365 flag, sharing is handed off using the dialog's
			// native handle. It returns true without changing the tracking list, message or email
			// flag. The cast requires the view item to be a DocumentItem.
			if (site.isTrue("PropIsOffice365"))
			{
				ShareOperation.shareUsingSharePointOnline(new ExtLONG(dialogShell.handle), (DocumentItem)this._viewItem);
				return true;
			}
			// Builds the provider's share dialog for this single item. The onShareViewModel hook
			// runs before open, so subclasses can configure the view model first.
			ShareDialogBase shareDialogBase = this._resourceProvider.getSharingProvider().createShareDialog(dialogShell, this.getViewItem().asArray(), this._fileShareManager);
			ShareDialogBaseViewModel shareDialogBaseViewModel = (ShareDialogBaseViewModel)shareDialogBase.getViewModel();
			this.onShareViewModel(shareDialogBaseViewModel);
			// Only OK merges the chosen assignments and records the notes and email flag. Cancel
			// leaves everything unchanged and returns false.
			if (shareDialogBase.open() == Window.OK)
			{
				ShareDialogBaseModel shareDialogBaseModel = (ShareDialogBaseModel)shareDialogBaseViewModel.getModel();
				this.addShares((ISharingAssignment[])((object[])shareDialogBaseModel.getShareWithList().toArray(new ISharingAssignment[0])));
				this._shareMessage = shareDialogBaseModel.getSharingNotes();
				this._sendEmail = shareDialogBaseModel.getSendEmail();
				return true;
			}
			return false;
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 98, 130, 105, 
			
			138, 111
		})]
		public virtual void removeShares(ISharingAssignment[] shares)
		{
			if (useButtonsBar())
			{
				this._stopSharingEntries = shares;
			}
			else
			{
				// Tracking path: entries are removed from the tracking list, so getRemovedShares
				// reports them.
				this._shareWithList.remove(shares);
			}
		}
		
		[LineNumberTable((ushort)210)]
		public virtual bool isDirty()
		{
			// False before tracking starts. Removals recorded in buttons-bar mode do not affect
			// this result.
			return this._shareWithList != null && this._shareWithList.isDirty();
		}
		
		[LineNumberTable((ushort)222)]
		public virtual void onShareRemoved()
		{
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 106, 66, 104, 
			
			105, 131, 105, 237, 
			
			75, 114, 236, 69
		})]
		public virtual ISharingState getSharingState()
		{
			ISharingState currentSharingState = this.getCurrentSharingState();
			// Read-only dialogs get the raw state, and no tracking list is built.
			if (this.isReadOnly())
			{
				return currentSharingState;
			}
			// The list is seeded once, and trackChanges is called after seeding. Later calls reuse
			// the list without reseeding, so edits survive repeated calls.
			if (this._shareWithList == null)
			{
				this._shareWithList = new ShareWithTrackingList(this);
				this._shareWithList.addOrUpdateAll(currentSharingState.getSharedWithList());
				this._shareWithList.trackChanges();
			}
			// Each call makes a new wrapper. Its flags and status text come from the current
			// state, but its shared-with list comes from the tracking list.
			return new TrackedSharingState(this, currentSharingState);
		}
		
		[LineNumberTable((ushort)89)]
		public virtual void onShareViewModel(ShareDialogBaseViewModel viewModel)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 111, 162, 111
		})]
		public virtual void addShares(ISharingAssignment[] shares)
		{
			// Entries are matched by ShareWithTrackingList.getItemId. A matching entry is updated;
			// otherwise a new one is added.
			this._shareWithList.addOrUpdateAll(shares);
		}
		
		[LineNumberTable((ushort)33)]
		public virtual ISharingState getFeedData()
		{
			return this.getSharingState();
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 109, 66, 111
		})]
		public virtual void update(ISharingAssignment share)
		{
			// Single-entry form of addShares, with the same matching by item id.
			this._shareWithList.addOrUpdate(share);
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 135, 66, 106
		})]
		public SharingDetailsDialogViewModel(ViewItem item) : base(item)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			
			159, 108, 98, 105, 
			
			115, 14
		})]
		protected internal override BaseTableDialogViewModel.Column[] getTableColumns()
		{
			// Two columns, 300 and 100 wide, for the shared-with name and the role.
			return new BaseTableDialogViewModel.Column[]
			{
				new BaseTableDialogViewModel.Column(300, ShareDialogMessages.SharingDetailsDialog_Column_SharedWith),
				new BaseTableDialogViewModel.Column(100, ShareDialogMessages.SharingDetailsDialog_Column_Role)
			};
		}
		
		[LineNumberTable((ushort)221)]
		public virtual void onShareAdded()
		{
		}
		
		/// <summary>
		/// Returns getFeedData, which is the same as getSharingState.
		/// </summary>
		public override object __n1d0d8de92d91bc7dbb527636()
		{
			return this.getFeedData();
		}
		
		public override void update(object obj)
		{
			// Untyped overload. An argument that is not an ISharingAssignment fails the cast.
			this.update((ISharingAssignment)obj);
		}
		
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable((ushort)21)]
		internal static TrackingStateList accessShareWithList(SharingDetailsDialogViewModel viewModel)
		{
			// Static accessor that lets the nested TrackedSharingState read the private list
			// field.
			return viewModel._shareWithList;
		}
		
		/// <summary>
		/// Tracking list for sharing assignments that defines identity and equality for the
		/// tracking logic.
		/// </summary>
		[Signature("Lcom/daltedor/common/collections/TrackingStateList<Lcom/daltedor/social/ISharingAssignment;>;")]
		[EnclosingMethod(null, "getSharingState", "()Lcom.daltedor.sharepoint.sidebar.dialogs.ISharingState;")]
		internal class ShareWithTrackingList : TrackingStateList
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SharingDetailsDialogViewModel owner;

			[LineNumberTable(new byte[]
			{
				
				159, 104, 98, 106, 
				
				106
			})]
			public virtual object getItemId(ISharingAssignment item)
			{
				// For PrincipalType 5 the key is Title, so two such entries with the same title
				// count as one item. Every other type is keyed by Id.
				if (item.PrincipalType == 5)
				{
					return item.Title;
				}
				return item.Id;
			}
			
			[LineNumberTable((ushort)158)]
			public virtual bool equals(ISharingAssignment item1, ISharingAssignment item2)
			{
				// Compares Id and Access only. For example, the same Id changing from one access
				// level to another makes the two entries unequal, while a Title difference does
				// not.
				return item1.Id.Equals(item2.Id) && item1.Access == item2.Access;
			}

			
			[LineNumberTable(new byte[]
			{
				
				159, 142, 98, 232, 
				
				160, 148
			})]
			internal ShareWithTrackingList(SharingDetailsDialogViewModel viewModel)
			{
				this.owner = viewModel;
			}
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Bridge)]
			[LineNumberTable((ushort)1)]
			public override object getItemId(object obj)
			{
				// Bridge overload that casts to the typed getItemId.
				return this.getItemId((ISharingAssignment)obj);
			}
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Bridge)]
			[LineNumberTable((ushort)1)]
			public override bool equals(object obj1, object obj2)
			{
				// Bridge overload that casts both arguments to the typed equals.
				return this.equals((ISharingAssignment)obj1, (ISharingAssignment)obj2);
			}
		}
		
		/// <summary>
		/// Wrapper that passes through to the captured state, except that the shared-with list is
		/// read from the owner's tracking list.
		/// </summary>
		[EnclosingMethod(null, "getSharingState", "()Lcom.daltedor.sharepoint.sidebar.dialogs.ISharingState;")]
		internal class TrackedSharingState : ISharingState
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SharingDetailsDialogViewModel owner;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			private ISharingState state;

			[LineNumberTable(new byte[]
			{
				
				159, 142, 98, 239, 
				
				160, 165
			})]
			internal TrackedSharingState(SharingDetailsDialogViewModel viewModel, ISharingState iss)
			{
				this.owner = viewModel;
				this.state = iss;
			}
			
			[LineNumberTable((ushort)168)]
			public virtual bool isPublic()
			{
				return this.state.isPublic();
			}
			
			[LineNumberTable((ushort)169)]
			public virtual bool isAllowOthersToShare()
			{
				return this.state.isAllowOthersToShare();
			}
			
			[LineNumberTable((ushort)170)]
			public virtual string getSharingStatusText(ViewItem item)
			{
				return this.state.getSharingStatusText(item);
			}
			
			[LineNumberTable((ushort)172)]
			public virtual ISharingAssignment[] getSharedWithList()
			{
				// Builds a fresh array from the tracking list at call time, so it reflects edits
				// made after this wrapper was created.
				return (ISharingAssignment[])((object[])SharingDetailsDialogViewModel.accessShareWithList(this.owner).getList().toArray(new ISharingAssignment[0]));
			}
		}
	}
}
