/*
 * Saves dropped Outlook mail to a team's group mailbox instead of uploading a file. As the
 * file-upload override, uploadFile converts each message's entry id to an EWS id and has the
 * destination site's EWS manager create a MailDocument, collecting it in _copiedMails and, when
 * DeleteAfterUpload is set, the source id in _items4Delete. After each upload, attachments that
 * were uploaded separately are replaced by links in the copied mail. onLastOperation then builds a
 * SaveToGroupMailboxOperation that moves every copied mail to the group's inbox and afterwards
 * deletes either the copies, when the move fails, or the marked source items, when it succeeds. It
 * is active only when ChannelDnDSavesToTeamMailbox is true.
 */
using System;
using com.daltedor.configurations;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.social;
using Obvaro.SDK;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.services.EWS;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.services;


namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	public partial class GroupMailboxUploader : global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload, global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData.FileUploaderOverride
	{
		private static readonly global::java.util.logging.Logger Log;

		/// <summary>
		/// MailDocuments created by uploadFile, in upload order; onLastOperation passes them to the
		/// move, and run derives from them the ids to delete when the move fails.
		/// </summary>
		private global::java.util.List _copiedMails;

		/// <summary>
		/// EWS ids of source messages to remove after a successful move; filled only for messages
		/// with DeleteAfterUpload set.
		/// </summary>
		private global::java.util.List _items4Delete;

		static GroupMailboxUploader()
		{
			global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader.Log = global::java.util.logging.Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader).FullName);
		}

		public GroupMailboxUploader()
		{
			this._copiedMails = new global::java.util.ArrayList();
			this._items4Delete = new global::java.util.ArrayList();
		}

		public override bool isEnabled()
		{
			if (((global::com.daltedor.configurations.BaseConfigurationElement)global::com.daltedor.configurations.EmailConfiguration2.ChannelDnDSavesToTeamMailbox).isTrue() && base.isEnabled())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Messages whose body format is 3 are rejected with an exception naming the destination;
		/// the rest are set to CreateNew so an item with the same name is not overwritten.
		/// </summary>
		protected internal override void testSupportForMail(global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData msg)
		{
			base.testSupportForMail(msg);
			if (msg.get_BodyFormat() == 3)
			{
				string msg2 = global::com.daltedor.sharepoint.sidebar.SideBarMessages.DnDRTFOnChannelIsNotSupported;
				string destinationName = ((global::Obvaro.SDK.UploadItemData)msg).DestinationName;
				throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(msg2, destinationName);
			}
			((global::Obvaro.SDK.UploadItemData)msg).OverwriteAction = global::Obvaro.SDK.OverwriteAction.CreateNew;
		}

		public override void onAfterUpload(global::Obvaro.SDK.IUploadItemData single, global::Obvaro.SDK.UploadAction act)
		{
			global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo[] rInfo = (global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo[])this._map.get((object)single);
			// Links are applied only for UploadAction.Continue and when attachments were replaced
			// for this item.
			if ((object)act != (object)global::Obvaro.SDK.UploadAction.Continue || global::com.daltedor.common.collections.JColl.isNullOrEmpty((object[])rInfo))
			{
				return;
			}
			global::com.daltedor.obvaro.data.MailProperty prop = base.getMailPropertyAfterReplaceAttachments((global::Obvaro.SDK.IUploadMailData)single, rInfo, false);
			if (prop != null)
			{
				global::com.daltedor.social.MailDocument mail = (global::com.daltedor.social.MailDocument)global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDocument(single);
				// The rewritten message's Value and a flag for whether its Id equals 32 are passed
				// to the copied mail along with the attachment links.
				mail.replaceAttachmentsWithLinks(global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.getAttchmentLinks(rInfo, false, null, null), prop.Value, prop.Id == 32);
			}
		}

		/// <summary>
		/// Uploads no file: it creates a MailDocument from the Exchange item and returns it as the
		/// uploaded document, throwing UploadOperationFailedException when the message has no entry
		/// id.
		/// </summary>
		public virtual global::com.daltedor.contentlibrary.Document uploadFile(global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData data, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData msgData = (global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData)data;
			bool deleteAfterCopy = msgData.isTrue("DeleteAfterUpload");
			monitor.setTaskName(global::com.daltedor.sharepoint.sidebar.operations.EWSCopyMoveEmailOperation.getTaskName(this._team, deleteAfterCopy));
			global::com.daltedor.contentlibrary.Folder ewsFolder = global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder((global::Obvaro.SDK.IUploadItemData)msgData);
			string entryId = msgData.get_EntryId();
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(entryId))
			{
				string msg = global::com.daltedor.sharepoint.sidebar.SideBarMessages.DnDOnChannelOnlyExchangeMailItemsAreSupported;
				string destinationName = ((global::Obvaro.SDK.UploadItemData)msgData).DestinationName;
				throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(msg, destinationName);
			}
			// The selected mailbox address serves both to convert the entry id and as the mailbox
			// that createMailDocument is given.
			string emailAddress = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().getSelectedMailAddress(this.getOutlookContext(msgData));
			global::com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID ewsId = global::com.daltedor.sharepoint.services.EWS.ExchangeWebServices.convertEntryIdToEWSId(entryId, emailAddress);
			// The manager key is used exactly as written.
			global::com.daltedor.social.IEWSManager manager = (global::com.daltedor.social.IEWSManager)((global::com.daltedor.contentlibrary.ContentNode)global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder((global::Obvaro.SDK.IUploadItemData)msgData)).getSite().getManager("EWSManafger");
			global::com.daltedor.social.MailDocument mailDoc = manager.createMailDocument(emailAddress, ewsId, ((global::Obvaro.SDK.UploadItemData)msgData).DestinationName, ewsFolder, global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getContentType((global::Obvaro.SDK.IUploadItemData)msgData), this._channel);
			this._copiedMails.add(mailDoc);
			if (deleteAfterCopy)
			{
				// Deletion is only queued here; the source item is removed by
				// SaveToGroupMailboxOperation.run after the move.
				this._items4Delete.add(ewsId);
			}
			// Flags the upload data as a new upload for FilesUploader.
			msgData.setString(global::com.daltedor.sharepoint.sidebar.services.FilesUploader.IsNewUpload, "true");
			return mailDoc;
		}

		protected internal override global::com.daltedor.common.OperationBase onLastOperation()
		{
			// The first key of _map is used only for its entry id, which run needs to categorize
			// the source item.
			global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData msgData = (global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData)global::com.daltedor.common.collections.JColl.firstOrDefault((global::java.util.Collection)this._map.keySet());
			string id = msgData.get_EntryId();
			// The task name says whether source items will be deleted.
			string taskName = global::com.daltedor.sharepoint.sidebar.operations.EWSCopyMoveEmailOperation.getTaskName(this._team, global::com.daltedor.common.collections.JColl.hasElements((global::java.util.Collection)this._items4Delete));
			// Builds the operation that moves all copied mails to the group's "inbox" folder, with
			// move set to true.
			return new global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader.SaveToGroupMailboxOperation(this, taskName, this.getViewPart(), "inbox", this._team, (global::com.daltedor.social.MailDocument[])this._copiedMails.toArray(new global::com.daltedor.social.MailDocument[0]), true, id);
		}

		internal partial class SaveToGroupMailboxOperation : global::com.daltedor.sharepoint.sidebar.operations.EWSCopyMoveEmailOperation
		{
			internal global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader _uploader;

			private global::System.String _entryId;

			internal SaveToGroupMailboxOperation(global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader uploader, string name, global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, string targetFolderId, global::com.daltedor.social.IOffice365Group team, global::com.daltedor.social.MailDocument[] items, bool move, string entryId)
				: base(name, sidebar, targetFolderId, team, items, move)
			{
				this._uploader = uploader;
				this._entryId = entryId;
			}

			/// <summary>
			/// The deletion plan starts as a soft delete of all copies, so if base.run throws, the
			/// copies are removed in the finally block. After a successful run it switches to
			/// moving the marked source items to Deleted Items. The category is added only when no
			/// source item is to be deleted. Delete failures are logged at SEVERE and not rethrown,
			/// while an exception from base.run still propagates after the finally block.
			/// </summary>
			protected internal override void run()
			{
				// For example, with two copied mails and base.run failing, both of their EWS ids
				// are soft-deleted.
				global::java.util.List ewsId2Delete = global::com.daltedor.common.collections.JColl.collect((global::java.lang.Iterable)this._uploader._copiedMails, new global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader.SaveToGroupMailboxOperation.EwsIdTransformer(this));
				global::com.daltedor.obvaro.data.DeleteType deleteType = global::com.daltedor.obvaro.data.DeleteType.SoftDelete;
				try
				{
					base.run();
					deleteType = global::com.daltedor.obvaro.data.DeleteType.MoveToDeletedItems;
					ewsId2Delete = this._uploader._items4Delete;
					// Also needs enterprise content shown and a non-empty entry id.
					if (global::com.daltedor.common.JUIUtil.showEnterpriseContent() && global::com.daltedor.common.collections.JColl.isNullOrEmpty((global::java.util.Collection)ewsId2Delete) && global::com.daltedor.common.JTextUtil.notEmpty(this._entryId))
					{
						global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().addCategoryById(this._entryId, global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.SaveEmailToGroupMailboxCategory, new object[]
						{
							this._uploader._team.getDisplayName()
						}));
					}
				}
				finally
				{
					try
					{
						global::com.daltedor.sharepoint.services.EWS.ExchangeWebServices.deleteItems((global::com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID[])ewsId2Delete.toArray(new global::com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID[0]), deleteType);
					}
					catch (global::System.Exception e)
					{
						global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader.Log.log(global::java.util.logging.Level.SEVERE, "Failed to delete draft & moved items.", e);
					}
				}
			}

			/// <summary>
			/// Adapter for JColl.collect mapping a MailDocument to its EWS id; the untyped overload
			/// casts and delegates.
			/// </summary>
			internal class EwsIdTransformer : global::java.lang.Object, global::com.daltedor.common.collections.Transformer
			{
				internal global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader.SaveToGroupMailboxOperation _operation;

				public virtual global::com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID transform(global::com.daltedor.social.MailDocument val)
				{
					return val.getEWSId();
				}

				internal EwsIdTransformer(global::com.daltedor.sharepoint.sidebar.mail.outlook.GroupMailboxUploader.SaveToGroupMailboxOperation operation)
				{
					this._operation = operation;
				}

				public virtual object transform(object obj)
				{
					return this.transform((global::com.daltedor.social.MailDocument)obj);
				}
			}
		}
	}

	/// <summary>
	/// IOException that carries a message; the protected constructor supports serialization.
	/// </summary>
	[global::System.Serializable]
	public class IllegalMSGFormatException : global::java.io.IOException
	{
		public IllegalMSGFormatException(string msg)
			: base(msg)
		{
		}

		protected IllegalMSGFormatException(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			: base(p0, p1)
		{
		}
	}
}
