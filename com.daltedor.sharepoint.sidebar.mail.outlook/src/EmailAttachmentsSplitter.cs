/*
 * Uploads a dropped email to a team channel after its attachments have been uploaded on their own.
 * Before the mail is uploaded, the replacement data that the base class keeps in _map for that
 * item is used to produce a rewritten message file, the upload is pointed at it, and the uploaded
 * attachment documents are recorded as id/name pairs in a library column. After the upload the
 * rewritten file is deleted and, on success, the source Outlook item gets a category naming the
 * channel and team. It is active only when ChannelDnDSavesToTeamMailbox is false, which is the
 * reverse of GroupMailboxUploader's condition.
 */
namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	public class EmailAttachmentsSplitter : global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload
	{
		private static readonly global::java.util.logging.Logger Log;

		/// <summary>
		/// saveAttachmentNames writes nothing when the target library has no field with this name.
		/// </summary>
		private const string MappedAttachmentsColumn = "AttachmentLinksData";

		/// <summary>
		/// Path of the rewritten message set in onBeforeUpload; it stays null until a replacement
		/// succeeds, and onAfterUpload deletes the file it names.
		/// </summary>
		private global::System.String _replacedMsgPath;

		/// <summary>
		/// Each ReplacementInfo is mapped to the Document made for its uploaded attachment, and the
		/// id and name of every document are stored in one value of the mail's fields.
		/// </summary>
		private void saveAttachmentNames(global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData msg, global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo[] atts)
		{
			global::java.util.List att = global::com.daltedor.common.collections.JColl.collect((object[])atts, new global::com.daltedor.sharepoint.sidebar.mail.outlook.EmailAttachmentsSplitter.AttachmentDocumentTransformer(this));
			// Only the first document's library is checked, so the list must hold at least one
			// entry; onBeforeUpload calls this only after hasElements passed.
			if (((global::com.daltedor.contentlibrary.Document)att.get(0)).getLibrary().getFieldDefinition(MappedAttachmentsColumn, false) == null)
			{
				return;
			}
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = att.iterator();
			while (iterator.hasNext())
			{
				global::com.daltedor.contentlibrary.Document att2 = (global::com.daltedor.contentlibrary.Document)iterator.next();
				global::com.daltedor.common.collections.JColl.addAll(arrayList, new string[] { att2.getId(), att2.getName() });
			}
			// Pairs are flattened in order, so ids "5" and "7" with names a.pdf and b.docx give
			// "5;#a.pdf;#7;#b.docx".
			string fields = global::com.daltedor.common.JTextUtil.join(";#", arrayList);
			((global::System.Collections.IDictionary)msg.Fields)[MappedAttachmentsColumn] = new global::Obvaro.SDK.MetaDataValue(fields);
		}

		static EmailAttachmentsSplitter()
		{
			global::com.daltedor.sharepoint.sidebar.mail.outlook.EmailAttachmentsSplitter.Log = global::java.util.logging.Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.mail.outlook.EmailAttachmentsSplitter).FullName);
		}

		public EmailAttachmentsSplitter()
		{
			this._replacedMsgPath = null;
		}

		/// <summary>
		/// Enabled only when the team-mailbox setting is false and the base class is enabled.
		/// </summary>
		public override bool isEnabled()
		{
			if (((global::com.daltedor.configurations.BaseConfigurationElement)global::com.daltedor.configurations.EmailConfiguration2.ChannelDnDSavesToTeamMailbox).isFalse() && base.isEnabled())
			{
				return true;
			}
			return false;
		}

		public override global::Obvaro.SDK.UploadAction onBeforeUpload(global::Obvaro.SDK.IUploadItemData single)
		{
			global::Obvaro.SDK.UploadAction uploadAction = base.onBeforeUpload(single);
			// No entry, or an empty array, in _map means nothing was replaced and the mail uploads
			// unchanged.
			global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo[] rInfo = (global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo[])this._map.get((object)single);
			if (global::com.daltedor.common.collections.JColl.hasElements((object[])rInfo))
			{
				global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData msg = (global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData)single;
				// When a rewritten message is produced, its Value becomes the local path, so the
				// upload sends that file instead of the original.
				global::com.daltedor.obvaro.data.MailProperty prop = base.getMailPropertyAfterReplaceAttachments(msg, rInfo, true);
				if (prop != null)
				{
					this._replacedMsgPath = prop.Value;
					msg.set_LocalPath(this._replacedMsgPath);
					this.saveAttachmentNames(msg, rInfo);
				}
			}
			return uploadAction;
		}

		public override void onAfterUpload(global::Obvaro.SDK.IUploadItemData single, global::Obvaro.SDK.UploadAction act)
		{
			base.onAfterUpload(single, act);
			// The rewritten file is deleted before the outcome is checked, so it is removed after
			// failed or cancelled uploads too.
			if ((object)this._replacedMsgPath != null)
			{
				new global::java.io.File(this._replacedMsgPath).delete();
			}
			// The category is added only for UploadAction.Continue on an item the base class says
			// can be uploaded.
			if ((object)act != (object)global::Obvaro.SDK.UploadAction.Continue || !base.canUpload(single))
			{
				return;
			}
			global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData msg = (global::com.daltedor.sharepoint.sidebar.mail.outlook.UploadMsgData)single;
			string id = msg.get_EntryId();
			// Needs enterprise content shown and a non-empty Outlook entry id to locate the source
			// item.
			if (global::com.daltedor.common.JUIUtil.showEnterpriseContent() && global::com.daltedor.common.JTextUtil.notEmpty(id))
			{
				global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().addCategoryById(id, global::com.daltedor.common.JTextUtil.format(global::com.daltedor.sharepoint.sidebar.SideBarMessages.SaveEmailToChannelCategory, new object[]
				{
					this._channel.getDisplayName(),
					this._team.getDisplayName()
				}));
			}
		}

		/// <summary>
		/// No follow-up operation is returned after the batch.
		/// </summary>
		protected internal override global::com.daltedor.common.OperationBase onLastOperation()
		{
			return null;
		}

		/// <summary>
		/// Adapter for JColl.collect that maps a ReplacementInfo to the Document UploadFilesAdapter
		/// holds for its att item; the untyped overload casts and delegates.
		/// </summary>
		internal class AttachmentDocumentTransformer : global::java.lang.Object, global::com.daltedor.common.collections.Transformer
		{
			internal global::com.daltedor.sharepoint.sidebar.mail.outlook.EmailAttachmentsSplitter _splitter;

			internal AttachmentDocumentTransformer(global::com.daltedor.sharepoint.sidebar.mail.outlook.EmailAttachmentsSplitter splitter)
			{
				this._splitter = splitter;
			}

			public virtual global::com.daltedor.contentlibrary.Document transform(global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo val)
			{
				return global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDocument((global::Obvaro.SDK.IUploadItemData)val.att);
			}

			public virtual object transform(object obj)
			{
				return this.transform((global::com.daltedor.sharepoint.sidebar.mail.outlook.TeamChannelEmailUpload.ReplacementInfo)obj);
			}
		}
	}
}
