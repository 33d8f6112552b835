/*
 * Shares sidebar items by running a share dialog and then applying the chosen sharings to each
 * selected entry through the file share manager, or by opening a SharePoint Online share page in a
 * browser. onUIStart shows the dialog and, on OK, keeps its model and the allow-others-to-share
 * flag in fields. run then hands each item to ShareItemsHandler, which reads those fields and
 * calls applySharings. Because of that, run relies on onUIStart having set viewModel, and the
 * handler relies on model. onUIFinally shows a status balloon picked from
 * getItemsRunStatusSwitchMap and invalidates cached folder parents.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.common.ui.widgets;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using IKVM.Attributes;
using java.util;
using List = java.util.List;
using org.eclipse.jface.window;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.operations
{
	[SourceFile("ShareOperation.java")]
	public class ShareOperation : SharingOperationBase
	{
		/// <summary>
		/// The dialog result captured on OK in onUIStart; ShareItemsHandler passes it to
		/// applySharings for every item.
		/// </summary>
		private ShareDialogBaseModel model;

		/// <summary>
		/// Set from showAllowOthersToShareCheckbox, so the allow-others-to-share setting is only
		/// written when the dialog offered that checkbox.
		/// </summary>
		private bool updateAllowOthersToShareChanged;

		private ShareDialogBaseViewModel viewModel;

		/// <summary>
		/// Lazily filled table from ItemsRunStatus ordinals to the case codes used by
		/// getBalloonMsg.
		/// </summary>
		private static int[] itemsRunStatusSwitchMap;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 110, 58, 135, 127, 5, 109, 116, 
			138, 114, 57, 136
		})]
		public static void shareUsingSharePointOnline(ExtLONG parentHandle, ViewItem item)
		{
			// Placeholder order differs from argument order: {0} is the site URL, {1} the library
			// id and {2} the item id.
			string fullUrl = JTextUtil.format("{0}/_layouts/15/sharedialog.aspx?listItemId={2}&listId={1}&ma=1", new object[]
			{
				item.getSiteUrl(),
				item.getLibraryId(),
				item.getId()
			});
			// Wraps the share page in the site's Authenticate page, passing the encoded share URL
			// as Source so the user lands on it after signing in.
			fullUrl = JTextUtil.format("{0}/_layouts/Authenticate.aspx?Source={1}", new object[]
			{
				item.getSite(),
				JFileUtil.encodeUrl(fullUrl)
			});
			string title = ResourceProvider.ShareDialogTitle.getStringFor(item);
			// Falls back to the system browser when the configuration asks for it or no
			// authentication dialog bridge is registered.
			if (com.daltedor.configurations.SocialConfiguration.Open365ShareInBrowser.isTrue() || OAuthHelper.getAuthenticationDialogBridge() == null)
			{
				WebUtils.browseTo(fullUrl, title);
			}
			else
			{
				// Opens a 480 by 484 window under the parent handle, given as a string, reusing
				// the site connection's cookies.
				OAuthHelper.getAuthenticationDialogBridge().openBrowserWindow(fullUrl, title, 480, 484, item.getSite().getConnectionInfo().getCookies(), java.lang.String.valueOf(parentHandle), false, false);
			}
		}

		public ShareOperation(string name, SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem[] items, bool syncUI)
			: base(name, sidebar, items, syncUI)
		{
		}

		[LineNumberTable(54)]
		internal static int[] getItemsRunStatusSwitchMap()
		{
			// Built on first call only; statuses not set below stay 0, which matches no case in
			// getBalloonMsg, so it returns null for them.
			if (itemsRunStatusSwitchMap == null)
			{
				int[] map = new int[SidebarItemsOperation.ItemsRunStatus.values().Length];
				// Both failure outcomes map to 5, the error message.
				map[SidebarItemsOperation.ItemsRunStatus.NoItems.ordinal()] = 5;
				map[SidebarItemsOperation.ItemsRunStatus.SingleItemError.ordinal()] = 5;
				map[SidebarItemsOperation.ItemsRunStatus.AllItems.ordinal()] = 3;
				map[SidebarItemsOperation.ItemsRunStatus.SingleItemSuccess.ordinal()] = 3;
				// A partial result maps to 4, the progress message.
				map[SidebarItemsOperation.ItemsRunStatus.SomeItems.ordinal()] = 4;
				itemsRunStatusSwitchMap = map;
			}
			return itemsRunStatusSwitchMap;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		[LineNumberTable(new byte[]
		{
			159, 109, 65, 67, 114, 183, 136, 99, 119, 106,
			99, 227, 61, 233, 70, 105, 99, 213, 102, 159,
			28, 99, 111, 168, 100, 147
		})]
		public virtual void applySharings(IListEntry listEntry, ShareDialogBaseModel model, bool updateAllowOthersToShareChanged)
		{
			// With share option 3 and no everyone-can-contribute, only the visibility is changed
			// to public; no share call is made and allow-others-to-share is left untouched.
			if (model.getShareOption() == 3 && !model.isEveryoneCanContribute())
			{
				this._fileShareManager.changeVisibility(listEntry, "public");
			}
			else
			{
				List shareWithList = model.getShareWithList();
				bool isPublic = false;
				Iterator iterator = shareWithList.iterator();
				while (iterator.hasNext())
				{
					ISharingAssignment sharingAssignment = (ISharingAssignment)iterator.next();
					// Stops at the first public community assignment; one is enough to mark the
					// share as public.
					if (ShareDialogBaseModel.isPublicCommunity(sharingAssignment))
					{
						isPublic = true;
						break;
					}
				}
				// Everyone-can-contribute forces a public share and adds an
				// all-authenticated-users assignment to the list before it is sent.
				if (model.isEveryoneCanContribute())
				{
					isPublic = true;
					shareWithList.add(new SharingAssignment("all-authenticated-users", 1, 4, 2));
				}
				try
				{
					JContentLibraryUtils.throwsContentLibraryException();
					this._fileShareManager.share(listEntry, (ISharingAssignment[])shareWithList.toArray(new ISharingAssignment[0]), isPublic, model.getSharingNotes());
				}
				catch (ContentLibraryException ex)
				{
					// A 409 status is ignored, so the flow still reaches the allow-others-to-share
					// update; any other status is rethrown and skips it.
					if (ExceptionUtils.getStatusCode(ex) != 409)
					{
						Utils.rethrow(ex);
					}
				}
				if (updateAllowOthersToShareChanged)
				{
					this._fileShareManager.setAllowOthersToShare(listEntry, model.isAllowOthersToShare());
				}
			}
		}

		/// <summary>
		/// Hook called once the dialog's view model exists and before the dialog opens; empty here.
		/// </summary>
		[LineNumberTable(67)]
		protected internal virtual void onViewModelCreated(ShareDialogBaseViewModel viewModel)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		[LineNumberTable(new byte[]
		{
			159, 101, 130, 110, 70, 127, 18, 111, 111, 111,
			111, 163, 70, 127, 18, 111, 111, 111, 175
		})]
		protected internal virtual string getBalloonMsg()
		{
			// Document selections use the plain resource strings and other selections use the Doc
			// variants. Example: status SomeItems maps to 4, giving ShareProgress for documents.
			if (DocumentItem.itemsAreDocuments(this._items))
			{
				switch (ShareOperation.getItemsRunStatusSwitchMap()[this.getLastHandlerStatus(this._items.Length).ordinal()])
				{
				case 1:
					return IResourceProvider.ISharingProvider.Resources.OperationCanceled.getString(this);
				case 3:
					return IResourceProvider.ISharingProvider.Resources.ShareSuccess.getString(this);
				case 4:
					return IResourceProvider.ISharingProvider.Resources.ShareProgress.getString(this);
				case 5:
					return IResourceProvider.ISharingProvider.Resources.ShareError.getString(this);
				}
				return null;
			}
			switch (ShareOperation.getItemsRunStatusSwitchMap()[this.getLastHandlerStatus(this._items.Length).ordinal()])
			{
			case 1:
				return IResourceProvider.ISharingProvider.Resources.OperationCanceledDoc.getString(this);
			case 3:
				return IResourceProvider.ISharingProvider.Resources.ShareSuccessDoc.getString(this);
			case 4:
				return IResourceProvider.ISharingProvider.Resources.ShareProgressDoc.getString(this);
			case 5:
				return IResourceProvider.ISharingProvider.Resources.ShareErrorDoc.getString(this);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 120, 39, 135, 114, 109, 107, 105,
			119, 114, 107, 202, 107
		})]
		protected internal override bool onUIStart()
		{
			// The sharing provider builds the dialog for the selected items and this operation's
			// share manager.
			ShareDialogBase shareDialog = this._resourceProvider.getSharingProvider().createShareDialog(this.getDialogsShell(), this._items, this._fileShareManager);
			this.viewModel = (ShareDialogBaseViewModel)shareDialog.getViewModel();
			this.onViewModelCreated(this.viewModel);
			UsageConfiguration.Increment(UsageInfo.ShareDialogAppearance);
			if (shareDialog.open() == Window.OK)
			{
				// Kept only on OK; run and the item handler read these fields later.
				this.model = (ShareDialogBaseModel)this.viewModel.getModel();
				this.updateAllowOthersToShareChanged = this.viewModel.showAllowOthersToShareCheckbox();
				UsageConfiguration.Increment(UsageInfo.ShareDialogResultYes);
				return base.onUIStart();
			}
			UsageConfiguration.Increment(UsageInfo.ShareDialogResultCancel);
			// On cancel the result comes from the view model's missing-file flag; run returns
			// early when that flag is set.
			return this.viewModel.isFileNotExists();
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 66, 135, 110, 162, 110, 109, 175, 109,
			135, 255, 3, 74
		})]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void run()
		{
			base.run();
			// Nothing is shared when the dialog found the file missing.
			if (this.viewModel.isFileNotExists())
			{
				return;
			}
			string title;
			string message;
			if (DocumentItem.itemsAreDocuments(this._items))
			{
				title = IResourceProvider.ISharingProvider.Resources.Share_Confirmation_Title_Files.getString(this);
				message = IResourceProvider.ISharingProvider.Resources.DoYouWantContinueAndShare.getString(this);
			}
			else
			{
				title = IResourceProvider.ISharingProvider.Resources.Share_Confirmation_Title_Folders.getString(this);
				message = ShareDialogMessages.ShareOperation_DoYouWantContinueAndShareFolders;
			}
			// The continue-anyway message is the same for files and folders; only the title and
			// the first message differ.
			this.applyForAll(this._items, new ShareOperation.ShareItemsHandler(this, this, title, message, IResourceProvider.ISharingProvider.Resources.DoYouWantShareAnyway.getString(this)));
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		[LineNumberTable(new byte[]
		{
			159, 96, 162, 103, 147, 147, 110, 241, 61, 233,
			69
		})]
		protected internal override void onUIFinally()
		{
			base.onUIFinally();
			// The balloon text comes from the last handler status across all items.
			base.showRunBalloonTip(base.getName(), this.getBalloonMsg());
			ViewItem[] items = this._items;
			int num = items.Length;
			for (int i = 0; i < num; i++)
			{
				ViewItem viewItem = items[i];
				// Only items flagged folder.IsFoldersOnly have their parent invalidated in the
				// content cache; they are cast to FolderItem.
				if (viewItem.isTrue("folder.IsFoldersOnly"))
				{
					NavigationContent.getContentCache().setInvalidatedParent((FolderItem)viewItem);
				}
			}
		}

		[LineNumberTable(199)]
		protected internal override ViewItem[] getInvalidatedItems()
		{
			// Returns null rather than a list of items to invalidate; cache invalidation is
			// handled in onUIFinally instead.
			return null;
		}

		[EnclosingMethod(null, "run", "()V")]
		internal class ShareItemsHandler : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			internal ShareOperation shareOperation;

			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
			[LineNumberTable(new byte[]
			{
				159, 112, 130, 115, 100, 121, 127, 6
			})]
			[Throws(new string[]
			{
				"java.lang.Throwable"
			})]
			protected internal virtual void run(ViewItem item)
			{
				// Uses the entry the dialog already loaded, and fetches the full entry from the
				// content node only when none is cached.
				IListEntry listEntry = this.shareOperation.viewModel.getCachedListEntry(item);
				if (listEntry == null)
				{
					listEntry = this.shareOperation._fileShareManager.getFullEntry(item.getContentNode(), false);
				}
				this.shareOperation.applySharings(listEntry, this.shareOperation.model, this.shareOperation.updateAllowOthersToShareChanged);
			}

			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 160, 117
			})]
			internal ShareItemsHandler(ShareOperation so, SidebarItemsOperation operation, string title, string message, string continueMessage) : base(operation, title, message, continueMessage)
			{
				// Keeps the owning operation so run can read its view model, model and flag.
				this.shareOperation = so;
			}

			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
			[LineNumberTable(1)]
			[Throws(new string[]
			{
				"java.lang.Throwable"
			})]
			protected internal override void run(object obj)
			{
				// Entry point called with a plain object; it is cast to ViewItem and handled by
				// the typed overload.
				this.run((ViewItem)obj);
			}
		}
	}
}
