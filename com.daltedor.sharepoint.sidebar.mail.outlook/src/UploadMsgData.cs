using com.daltedor.common;
using com.daltedor.common.win32.mapi;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using java.util;
using java.util.logging;
using MailHeaders = com.daltedor.sharepoint.sidebar.mail.MailHeaders;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	/// <summary>
	/// Upload item for an Outlook message saved as a .msg file. The message is read once when the
	/// item is made: Outlook resolves its addresses and extra properties into a copy (decrypted when
	/// the S/MIME setting asks for it), and the mapped mail headers become the item's field values.
	/// </summary>
	public class UploadMsgData : UploadFileData, IUploadMailData
	{
		private static readonly Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<UploadMsgData>.Value.getName());

		/// <summary>
		/// Field key that makes the uploader refuse the item (see UploadServices).
		/// </summary>
		internal const string RestrictedMarker = "This mail item is restricted and should not be uploaded";

		private const string SMimeEncryptedClass = "IPM.Note.SMIME";

		private const string RestrictedAttachmentName = "message.rpmsg";

		private const string ContentTypeProperty = "http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/content-type/0x0000001F";

		private string _entryId;

		private readonly string _originalPath;

		private Message _message;

		private string _messageClass;

		private string _resolvedPath;

		private string _resolvedClass;

		private string _smimeContentType;

		private bool _restricted;

		private bool _isAttachment;

		private IWrappedList _attachments;

		public UploadMsgData(DnDFileProvider provider, ViewItem target, string entryId, UploadMethod uploadMethod)
			: base(provider, OverwriteAction.Choose, uploadMethod)
		{
			_entryId = entryId;
			_originalPath = get_LocalPath();
			readMessage();
		}

		private void readMessage()
		{
			if (JTextUtil.IsNullOrEmpty(_originalPath))
			{
				return;
			}
			try
			{
				Message original = new Message(_originalPath);
				_messageClass = original.getMessageClass();
				_smimeContentType = original.getMapiPropertyString(ContentTypeProperty);
				_restricted = hasRestrictedAttachment(original);
				_message = original;
				IOutlookConnector connector = ExtensionsHelper.getOutlookConnector();
				if (connector != null)
				{
					// Outlook disposes the original and returns the resolved copy.
					Message resolved = (Message)connector.resolveFields(original, true, isMapped(MailHeaders.CATEGORIES_COLUMN), isMapped(MailHeaders.SAVED_SHAREPOINT_LOCATION_COLUMN), true, isMapped(MailHeaders.EVAULT_DOWNLOAD_URL_COLUMN));
					_message = resolved;
					_resolvedPath = resolved.getStorageFilePath();
					_resolvedClass = resolved.getMessageClass();
					_smimeContentType = JTextUtil.valOrDefault(resolved.getExtraProperty(ContentTypeProperty), _smimeContentType);
				}
			}
			catch (System.Exception ex)
			{
				Log.log(Level.SEVERE, JTextUtil.format("Failed to read message {0}", new object[] { _originalPath }), ex);
			}
			if (_message != null)
			{
				fillFields();
			}
		}

		private static bool hasRestrictedAttachment(Message message)
		{
			List attachments = message.getAttachments();
			for (int i = 0; attachments != null && i < attachments.size(); i++)
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(RestrictedAttachmentName, ((Attachment)attachments.get(i)).getName()))
				{
					return true;
				}
			}
			return false;
		}

		private static bool isMapped(string header)
		{
			IMailHeaderMapping mapping = MailIntegrationConfiguration.getMailIntegrationConfiguration().getMailHeaderMappingList().getMappingForHeader(header);
			return mapping != null && JTextUtil.notEmpty(mapping.getFields());
		}

		/// <summary>
		/// Each mapped header with a value goes into the fields, aimed at the columns its mapping
		/// names; nothing is added while adding metadata is off. A restricted message that may not
		/// be uploaded gets the marker the uploader refuses.
		/// </summary>
		private void fillFields()
		{
			MailIntegrationConfiguration config = MailIntegrationConfiguration.getMailIntegrationConfiguration();
			if (_restricted && !config.getUploadRestrictedItems())
			{
				_fields.put(RestrictedMarker, new MetaDataValue("true"));
			}
			if (!config.getAddMetadata())
			{
				return;
			}
			Iterator iterator = config.getMailHeaderMappingList().iterator();
			while (iterator.hasNext())
			{
				IMailHeaderMapping mapping = (IMailHeaderMapping)iterator.next();
				string header = mapping.getHeader();
				string value = getHeaderValue(header, config);
				if (JTextUtil.notEmpty(value))
				{
					_fields.put(header, new MetaDataValue(value, JTextUtil.splitAndTrim(mapping.getFields(), ";")));
				}
			}
		}

		private string getHeaderValue(string header, MailIntegrationConfiguration config)
		{
			Message m = _message;
			switch (header)
			{
				case MailHeaders.FROM_COLUMN: return m.getFrom();
				case MailHeaders.TO_COLUMN: return m.getTo();
				case MailHeaders.CC_COLUMN: return m.getCC();
				case MailHeaders.BCC_COLUMN: return config.getExposeBcc() ? m.getBCC() : null;
				case MailHeaders.SUBJECT_COLUMN: return m.getSubject();
				case MailHeaders.ORIGINAL_SUBJECT_COLUMN: return m.getConversationTopic();
				case MailHeaders.DATE_COLUMN:
				case MailHeaders.SENT_ON_COLUMN: return formatDate(m.getClientSubmitTime());
				case MailHeaders.RECEIVED_COLUMN: return formatDate(m.getDeliveryTime());
				case MailHeaders.LASTMODIFICATIONTIME_COLUMN: return formatDate(m.getLastModificationTime());
				case MailHeaders.REPLYTO_COLUMN: return m.getReplyRecipientNames();
				case MailHeaders.REFERENCES_COLUMN: return m.getReferences();
				case MailHeaders.INREPLYTO_COLUMN: return m.getInReplyTo();
				case MailHeaders.HASATTACHMENT_COLUMN: return java.lang.Boolean.toString(m.getHasAttachments(false));
				case MailHeaders.FROMTYPE_COLUMN: return m.getSenderAddressType();
				case MailHeaders.IMPORTANCE_COLUMN: return Message.getImportanceAsText(m.getImportance());
				case MailHeaders.PRIORITY_COLUMN: return java.lang.Integer.toString(m.getPriority());
				case MailHeaders.SENSITIVITY_COLUMN: return Message.getSensitivityAsText(m.getSensitivity());
				case MailHeaders.BODY_COLUMN: return m.getBody();
				case MailHeaders.RTF_COLUMN: return m.getRtf();
				case MailHeaders.HTML_COLUMN: return m.getHtml();
				case MailHeaders.MAIL_PREVIEW_DATA_COLUMN: return MailHeadersDefaultMapping.saveMailPreviewData() ? m.getHtml() : null;
				case MailHeaders.CATEGORIES_COLUMN: return m.getCategories();
				case MailHeaders.CONVERSATION_ID_COLUMN: return m.getConversationId();
				case MailHeaders.CONVERSATION_INDEX_COLUMN: return m.getConversationIndex();
				case MailHeaders.CONVERSATION_TOPIC_COLUMN: return m.getConversationTopic();
				case MailHeaders.MESSAGEID_COLUMN: return m.getMessageID();
				case MailHeaders.SAVED_SHAREPOINT_LOCATION_COLUMN: return m.getSavedSharepointLocation();
				case MailHeaders.MESSAGE_CLASS_COLUMN: return m.getMessageClass();
				default: return m.getExtraProperty(header);
			}
		}

		/// <summary>
		/// "u" form in UTC, e.g. "2024-03-05 14:30:00Z", which Utils.parseDateTime reads back.
		/// </summary>
		private static string formatDate(Date date)
		{
			if (date == null)
			{
				return null;
			}
			return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds(date.getTime()).ToString("u", System.Globalization.CultureInfo.InvariantCulture);
		}

		private string getField(string header)
		{
			MetaDataValue value = (MetaDataValue)_fields.get(header);
			if (value != null)
			{
				return value.Value;
			}
			return _message == null ? null : getHeaderValue(header, MailIntegrationConfiguration.getMailIntegrationConfiguration());
		}

		/// <summary>
		/// A single message comes without its entry id; Outlook finds the item by its message id
		/// among those dragged in the upload's Outlook context.
		/// </summary>
		public virtual string get_EntryId()
		{
			string context = getString("OutlookUploadContext");
			IOutlookConnector connector = ExtensionsHelper.getOutlookConnector();
			if (JTextUtil.IsNullOrEmpty(_entryId) && _message != null && JTextUtil.notEmpty(context) && connector != null)
			{
				_entryId = connector.getSelectedEntryId(context, _message.getMessageID());
			}
			return _entryId;
		}

		/// <summary>
		/// The message's Internet message id, by which Outlook finds it among the items dragged (see
		/// ProcessItemsAfterUpload).
		/// </summary>
		public virtual string UniqueID => _message == null ? null : _message.getMessageID();

		/// <summary>
		/// Dragged with "move e-mail on drag" (the drop tags it DragMoveWithObvaro): Outlook deletes
		/// the mail once it is uploaded.
		/// </summary>
		public override bool deleteItemAfterDnD()
		{
			return UploadMethod == UploadMethod.DragMoveWithObvaro;
		}

		/// <summary>
		/// A message asks for the library's mail content type (ChooseContentType.getSpecialContentType).
		/// </summary>
		public override bool hasSpecialContentType()
		{
			return true;
		}

		public virtual bool IsAttachment
		{
			get { return _isAttachment; }
			set { _isAttachment = value; }
		}

		public virtual bool Restricted => _restricted;

		public virtual bool isMailItem()
		{
			return _messageClass != null && java.lang.String.instancehelper_startsWith(java.lang.String.instancehelper_toUpperCase(_messageClass), "IPM.NOTE");
		}

		public virtual string getSubject()
		{
			return getField(MailHeaders.SUBJECT_COLUMN);
		}

		public virtual string getFrom()
		{
			return getField(MailHeaders.FROM_COLUMN);
		}

		public virtual string getTo()
		{
			return getField(MailHeaders.TO_COLUMN);
		}

		public virtual string getDate()
		{
			return getField(MailHeaders.DATE_COLUMN);
		}

		public virtual string get_HtmlContent()
		{
			return _message == null ? null : _message.getHtml();
		}

		public virtual int get_BodyFormat()
		{
			return _message == null ? Message.olFormatUnspecified : _message.getBodyFormat();
		}

		/// <summary>
		/// The message's attachments as upload items, made on first call; null when the message
		/// could not be read.
		/// </summary>
		public virtual IWrappedList get_Attachments()
		{
			if (_attachments == null && _message != null)
			{
				WrappedList list = new WrappedList();
				List attachments = _message.getAttachments();
				for (int i = 0; attachments != null && i < attachments.size(); i++)
				{
					list.Add(new UploadAttachmentData((Attachment)attachments.get(i), UploadMethod));
				}
				_attachments = list;
			}
			return _attachments;
		}

		public virtual string getSMimeContentType()
		{
			return _smimeContentType;
		}

		/// <summary>
		/// The file to upload is the encrypted form of an S/MIME message.
		/// </summary>
		public virtual bool isSMimeEncrypted()
		{
			string uploaded = java.lang.String.instancehelper_equals(get_LocalPath(), _resolvedPath) ? _resolvedClass : _messageClass;
			return java.lang.String.instancehelper_equalsIgnoreCase(SMimeEncryptedClass, uploaded);
		}

		/// <summary>
		/// Outlook gave back a decrypted copy of an encrypted message, so either form can be
		/// uploaded.
		/// </summary>
		public virtual bool hasDecryptedCopy()
		{
			return _resolvedPath != null && java.lang.String.instancehelper_equalsIgnoreCase(SMimeEncryptedClass, _messageClass) && !java.lang.String.instancehelper_equalsIgnoreCase(SMimeEncryptedClass, _resolvedClass);
		}

		/// <summary>
		/// Chooses the file uploaded: the decrypted copy when asked and present, else the original.
		/// </summary>
		public virtual void useDecryptedCopy(bool decrypted)
		{
			string path = decrypted && hasDecryptedCopy() ? _resolvedPath : _originalPath;
			if (!java.lang.String.instancehelper_equals(path, get_LocalPath()))
			{
				set_LocalPath(path);
			}
		}
	}
}
