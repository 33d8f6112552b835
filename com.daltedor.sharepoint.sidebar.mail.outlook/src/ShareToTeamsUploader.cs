/*
 * Uploads files or an email into a team channel and, after one successful upload, offers a callout
 * for sharing the uploaded document to Teams. onBeforeUpload attaches a serialized Teams favorite
 * to each item, and onAfterUpload records the uploaded document and any email details in fields.
 * testShouldListen matches later document events against that document's access URL.
 * onLastOperation builds the share operation from those fields and, if it is enabled, schedules
 * the callout through JUIUtil.asyncExec; the callout's button runs the operation's action.
 */
using System;
using System.Collections;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using java.io;
using org.eclipse.jface.action;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	public class ShareToTeamsUploader : com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelUploader
	{
		/// <summary>
		/// Stays null until an upload of exactly one item finishes without cancellation; while it
		/// is null, testShouldListen returns false.
		/// </summary>
		private ViewItem _targetDoc;
		private com.daltedor.social.EmailDetails _uploadedEmailDetails;

		public ShareToTeamsUploader()
		{
		}

		public override UploadAction onBeforeUpload(IUploadItemData item)
		{
			com.daltedor.contentlibrary.Folder destinationFolder = UploadFilesAdapter.getDestinationFolder(item);
			try
			{
				// The channel and destination folder favorite is Base64-encoded into the item's
				// properties; an IOException is swallowed, so the upload goes on without the
				// property.
				item.Properties.setProperty("SerializedFavorites", SiteHelper.toBase64(Favorite.createTeamsCategoryFavorite(this._channel, destinationFolder)));
			}
			catch (IOException)
			{
			}
			return base.onBeforeUpload(item);
		}

		public override void onAfterUpload(global::Obvaro.SDK.IWrappedList data, bool isCanceled)
		{
			// Uploads of several items, or canceled ones, leave the target and email details from
			// the previous upload in place.
			if (((ICollection)data).Count == 1 && !isCanceled)
			{
				this._targetDoc = this.getFilesUploader().getTargetFolder().createViewItem((ContentNode)UploadFilesAdapter.getDocument((IUploadItemData)((IList)data)[0]));
				// Email details are captured only for an uploaded message; a file upload clears
				// any email details recorded before.
				if (((IList)data)[0] as UploadMsgData != null)
				{
					UploadMsgData item = (UploadMsgData)((IList)data)[0];
					this._uploadedEmailDetails = ExtensionsHelper.getSidebarPluginsChain().getViewItemHandler().createEmailDetails((DocumentItem)null, (global::Obvaro.SDK.IUploadItemData)item);
				}
				else
				{
					this._uploadedEmailDetails = null;
				}
			}
			base.onAfterUpload(data, isCanceled);
		}

		protected internal override bool testShouldListen(com.daltedor.contentlibrary.Document[] docs)
		{
			global::com.daltedor.contentlibrary.Document document = (global::com.daltedor.contentlibrary.Document)JColl.getSingleElement((object[])docs);
			// Listens only when a target is set, the array yields a single document, and that
			// document's access URL equals the target's, ignoring case.
			return this._targetDoc != null && document != null && java.lang.String.instancehelper_equalsIgnoreCase(((ContentNode)document).getAccessUrl(), this._targetDoc.getAccessUrl());
		}

		protected internal override OperationBase onLastOperation()
		{
			ShareToTeamsOperation shareToTeamsOperation = new ShareToTeamsOperation(base.getViewPart(), this._targetDoc, this._uploadedEmailDetails, this._channel);
			if (shareToTeamsOperation.isEnabled())
			{
				JUIUtil.asyncExec(new ShareToTeamsUploader.ShowCalloutRunnable(this, shareToTeamsOperation));
			}
			// Returns null, so no operation is handed back here; sharing happens only through the
			// callout button.
			return null;
		}

		public override bool isEnabled()
		{
			// An archived team disables the uploader even when the base checks pass.
			return base.isEnabled() && !this._channel.getTeam().isArchived();
		}

		internal class ShowCalloutRunnable : SRunnable
		{
			internal ShareToTeamsUploader _uploader;

			private ShareToTeamsOperation _operation;

			internal ShowCalloutRunnable(ShareToTeamsUploader sttu, ShareToTeamsOperation stto)
			{
				this._uploader = sttu;
				this._operation = stto;
			}

			public override void unsafeRun()
			{
				Composite composite = this._uploader.getViewPart().getBannerPanel();
				// A missing or hidden banner panel falls back to the navigation panel as the
				// callout anchor.
				if (composite == null || !((Control)composite).isVisible())
				{
					composite = this._uploader.getViewPart().getNavigationPanel();
				}
				Point size = ((Control)composite).getSize();
				Point location = ((Control)composite).getLocation();
				ShareToTeamsUploader.ShowCalloutRunnable.CalloutCallback callback = new ShareToTeamsUploader.ShowCalloutRunnable.CalloutCallback(this, this._operation);
				// The anchor is the middle of the panel's bottom edge in parent coordinates,
				// mapped to display coordinates. For example, location (10,20) and size (200,40)
				// give (110,60).
				NotificationsFactory.INSTANCE.showCalloutWithCallback(callback,
					"", SideBarMessages.ShareToTeamsCallout_Message, SideBarMessages.ShareToTeamsCallout_ButtonText,
					"", "", ((Control)((Control)composite).getParent()).toDisplay(location.x + size.x / 2, location.y + size.y), "Top", true);
			}

			internal class CalloutCallback : java.lang.Object, BridgeVoidCallback
			{
				internal ShareToTeamsUploader.ShowCalloutRunnable _runnable;

				private ShareToTeamsOperation _operation;

				internal CalloutCallback(ShareToTeamsUploader.ShowCalloutRunnable sttu, ShareToTeamsOperation stto)
				{
					this._runnable = sttu;
					this._operation = stto;
				}

				/// <summary>
				/// The callback arguments are ignored; the click only creates the share action and
				/// runs it.
				/// </summary>
				public virtual void execute(params object[] arg0)
				{
					((IAction)this._operation.createAction()).run();
				}
			}
		}
	}
}
