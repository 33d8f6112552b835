/*
 * Supplies the menu and toolbar actions for one version on a document's version-history card. The
 * host calls provideActions with an action type: Menu yields restore and delete entries only for a
 * version that is not current, each gated by flags on the document, and Toolbar always yields
 * copy-link and open. Each nested action keeps a back-reference to the provider and reads the
 * card's version info when it runs, not when it is built. It then starts an operation or puts the
 * version URL on the clipboard. hasMenuActions reuses the same menu logic, so its answer matches
 * what the menu would show.
 */
using ikvm.@internal;
using System;
using java.util;
using java.util.logging;
using org.eclipse.swt.dnd;
using org.eclipse.swt.widgets;
using Obvaro.SDK.Social.Internal;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.events.bizcard;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.social.actions;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
	public class VersionInfoActionsProvider : java.lang.Object, IProfileActionsProvider.IProfileActions
	{
		public VersionInfoActionsProvider(VersionInfoCard card, DocumentItem documentItem, SideBarViewPart sidebar)
		{
			this._card = card;
			this._documentItem = documentItem;
			this._sidebar = sidebar;
		}

		/// <summary>
		/// Adds nothing for the current version. Restore also needs the document not owned by
		/// another user and no flag marking restore unsupported.
		/// </summary>
		private void provideMenuActions(java.util.List actions)
		{
			if (!this._card.getVersionInfo().isCurrentVersion())
			{
				if (!this._documentItem.isOwnedByAnotherUser() && !this._documentItem.isTrue("document.RestoreVersionNotSupported"))
				{
					actions.add(new VersionInfoActionsProvider.RestoreVersionAction(this, null, Messages.VersionInfoActionsProvider_RestoreDocument, ""));
				}
				// Single-version delete counts as supported unless the document sets the flag
				// saying it is not.
				int deleteSingleSupported = (!this._documentItem.isTrue("document.DeleteSingeVersionNotSupported")) ? 1 : 0;
				int deleteEarlierSupported = this._documentItem.isTrue("document.DeleteAllEarlierVersionsSupported") ? 1 : 0;
				// The delete entry appears if single delete is supported, or if only
				// earlier-version deletion is supported and this is the first version. For
				// example, with single delete unsupported and earlier deletion supported, the
				// first version gets a delete entry built with false, and any later version gets
				// only the delete-all-earlier entry.
				if (deleteSingleSupported != 0 || (deleteEarlierSupported != 0 && this._card.getVersionInfo().isFirstVersion()))
				{
					actions.add(new VersionInfoActionsProvider.DeleteVersionAction(this, null, Messages.VersionInfoActionsProvider_DeleteDocument, "", deleteSingleSupported != 0));
				}
				if (deleteEarlierSupported != 0 && !this._card.getVersionInfo().isFirstVersion())
				{
					actions.add(new VersionInfoActionsProvider.DeleteAllEarlierVersionsAction(this, null, Messages.VersionInfoActionsProvider_DeleteAllEarlierVersions, ""));
				}
			}
		}

		private void provideToolbarActions(java.util.List actions)
		{
			actions.add(new VersionInfoActionsProvider.CopyLinkAction(this, FabricImages.Copy, null, Messages.VersionInfoActionsProvider_CopyLinkTooltip));
			actions.add(new VersionInfoActionsProvider.OpenVersionAction(this, FabricImages.Open, null, Messages.VersionInfoActionsProvider_OpenTooltip));
		}

		/// <summary>
		/// Writes the version URL as plain text to the system clipboard. The finally block disposes
		/// the clipboard even if setContents throws; if the constructor itself throws, nothing is
		/// left to dispose.
		/// </summary>
		private void performCopyLink()
		{
			TextTransfer textTransfer = TextTransfer.getInstance();
			Clipboard clipboard = null;
			try
			{
				clipboard = new Clipboard(Display.getDefault());
				clipboard.setContents(new Object[]
				{
					this._card.getVersionInfo().getUrl()
				}, new Transfer[]
				{
					textTransfer
				});
			}
			finally
			{
				if (clipboard != null)
				{
					clipboard.dispose();
				}
			}
		}

		private void openVersion()
		{
			VersionInfo versionInfo = this._card.getVersionInfo();
			// Wraps the version so the open operation downloads that version's URL rather than the
			// document's current content.
			new OpenDocumentOperation(this._sidebar, new VersionInfoActionsProvider.VersionDownloadableItem(this, versionInfo)).start();
		}

		static VersionInfoActionsProvider()
		{
			VersionInfoActionsProvider.Log = Logger.getLogger(ClassLiteral<VersionInfoActionsProvider>.Value.getName());
		}

		/// <summary>
		/// Returns the same sequence value for every action type.
		/// </summary>
		public virtual int getSequence(IProfileActionsProvider.ActionType actionType)
		{
			return 10;
		}

		public virtual void provideActions(IActionsControl actionsControl, java.util.List actions, IProfileActionsProvider.ActionType actionType, UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
		{
			// Any action type other than Menu or Toolbar adds no actions.
			if (actionType == IProfileActionsProvider.ActionType.Menu)
			{
				this.provideMenuActions(actions);
			}
			else if (actionType == IProfileActionsProvider.ActionType.Toolbar)
			{
				this.provideToolbarActions(actions);
			}
		}

		public virtual bool hasMenuActions()
		{
			// Fills a throwaway list only to count the entries, so this builds action objects but
			// never runs them.
			ArrayList arrayList = new ArrayList();
			this.provideMenuActions(arrayList);
			return arrayList.size() > 0;
		}

		private static Logger Log;

		private VersionInfoCard _card;

		private SideBarViewPart _sidebar;

		private DocumentItem _documentItem;

		internal class RestoreVersionAction : ProfileAction
		{
			internal RestoreVersionAction(VersionInfoActionsProvider provider, ImageKey image, string text, string tooltip) : base(image, text, tooltip)
			{
				this._provider = provider;
			}

			public override void run()
			{
				new RestoreVersionOperation(this._provider._documentItem, this._provider._sidebar, this._provider._card.getVersionInfo()).start();
			}

			internal VersionInfoActionsProvider _provider;
		}

		internal class DeleteVersionAction : ProfileAction
		{
			internal DeleteVersionAction(VersionInfoActionsProvider provider, ImageKey image, string text, string tooltip, bool deleteSingleVersion) : base(image, text, tooltip)
			{
				this._provider = provider;
				this._deleteSingleVersion = deleteSingleVersion;
			}

			public override void run()
			{
				DocumentItem documentItem = this._provider._documentItem;
				SideBarViewPart sidebar = this._provider._sidebar;
				VersionInfo versionInfo = this._provider._card.getVersionInfo();
				// Inverts the flag: when single-version delete is unsupported, the operation gets
				// true, the same value DeleteAllEarlierVersionsAction passes.
				int lastLine = (!this._deleteSingleVersion) ? 1 : 0;
				DeleteVersionOperation deleteVersionOperation = new DeleteVersionOperation(documentItem, sidebar, versionInfo, lastLine != 0);
				// The event fires before start, so card listeners see the operation before it
				// begins running.
				this._provider._card.fireEvent(BizcardEventType.OperationStarted, deleteVersionOperation);
				deleteVersionOperation.start();
			}

			internal VersionInfoActionsProvider _provider;

			private bool _deleteSingleVersion;
		}

		internal class DeleteAllEarlierVersionsAction : ProfileAction
		{
			internal DeleteAllEarlierVersionsAction(VersionInfoActionsProvider provider, ImageKey image, string text, string tooltip) : base(image, text, tooltip)
			{
				this._provider = provider;
			}

			public override void run()
			{
				// Always passes true, for the selected version on the card.
				DeleteVersionOperation deleteVersionOperation = new DeleteVersionOperation(this._provider._documentItem, this._provider._sidebar, this._provider._card.getVersionInfo(), true);
				this._provider._card.fireEvent(BizcardEventType.OperationStarted, deleteVersionOperation);
				deleteVersionOperation.start();
			}

			internal VersionInfoActionsProvider _provider;
		}

		internal class CopyLinkAction : ProfileAction
		{
			internal CopyLinkAction(VersionInfoActionsProvider provider, ImageKey image, string text, string tooltip) : base(image, text, tooltip)
			{
				this._provider = provider;
			}

			public override void run()
			{
				this._provider.performCopyLink();
			}

			internal VersionInfoActionsProvider _provider;
		}

		internal class OpenVersionAction : ProfileAction
		{
			internal OpenVersionAction(VersionInfoActionsProvider provider, ImageKey image, string text, string tooltip) : base(image, text, tooltip)
			{
				this._provider = provider;
			}

			public override void run()
			{
				// For names ending in .msg or .eml, in any letter case, the version history dialog
				// is closed before the version is opened.
				if (JTextUtil.endsWithIgnoreCase(this._provider._documentItem.getName(), ".msg") || JTextUtil.endsWithIgnoreCase(this._provider._documentItem.getName(), ".eml"))
				{
					this._provider._sidebar.closeVersionHistoryDialog();
				}
				this._provider.openVersion();
			}

			internal VersionInfoActionsProvider _provider;
		}

		/// <summary>
		/// Mixes sources: name and owner come from the parent document, while URL and size come
		/// from the specific version.
		/// </summary>
		internal class VersionDownloadableItem : IDownloadableItem.Adapter
		{
			public override string getName()
			{
				return this._provider._documentItem.getName();
			}

			public override string getAccessUrl(bool forOpenInBrowser)
			{
				// Returns the version URL whatever forOpenInBrowser is, the same value as
				// getFullUrl.
				return this._versionInfo.getUrl();
			}

			public override string getFullUrl()
			{
				return this._versionInfo.getUrl();
			}

			public override long getSize()
			{
				return this._versionInfo.getSize();
			}

			public override ViewItem getOwner()
			{
				return this._provider._documentItem;
			}

			public override bool forceOpenLocally()
			{
				// Always true, so this item asks to be opened locally.
				return true;
			}

			internal VersionDownloadableItem(VersionInfoActionsProvider provider, VersionInfo versionInfo)
			{
				this._provider = provider;
				this._versionInfo = versionInfo;
			}

			internal VersionInfoActionsProvider _provider;

			private VersionInfo _versionInfo;
		}
	}
}
