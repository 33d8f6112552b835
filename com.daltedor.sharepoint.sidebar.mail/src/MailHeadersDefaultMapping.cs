/*
 * Builds, once per process, a fixed lookup from mail header names such as "From" or "Message-ID"
 * to semicolon-separated lists of candidate column names, along with an ordered list of the header
 * names to offer. The static constructor fills both collections: it always adds the core headers,
 * then appends optional groups depending on the embedded-window flag and on configuration checks
 * made through the four predicate methods. Callers read the results through
 * getMappedFieldForColumn and getAllMappedHeaders, and since the flags are read only during static
 * construction, later configuration changes do not alter either collection.
 */
using com.daltedor.sharepoint.preferences;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using System;
using System.Collections.Generic;
namespace com.daltedor.sharepoint.sidebar.mail
{
	public class MailHeadersDefaultMapping
	{
		
		/// <summary>
		/// Each constant holds one unsplit string of alternative column names separated by
		/// semicolons, and getMappedFieldForColumn hands it back whole, so any splitting happens in
		/// the caller.
		/// </summary>
		private const System.String FROM_COLUMN_DEFAULT_MAPPING = "hrmV2From;hrmFrom;hrmFromOWSTEXT;EmailFrom;EMailSender;From;Sender";
		private const System.String TO_COLUMN_DEFAULT_MAPPING = "hrmV2To;hrmTo;hrmToOWSMTXT;EmailTo;To";
		private const System.String SUBJECT_COLUMN_DEFAULT_MAPPING = "hrmV2Subject;hrmSubject;hrmSubjectOWSTEXT;EmailSubject;Subject";
		private const System.String ORIGINAL_SUBJECT_COLUMN_DEFAULT_MAPPING = "hrmOriginalSubject;hrmOriginalSubjectOWSTEXT;OriginalSubject";
		private const System.String CC_COLUMN_DEFAULT_MAPPING = "hrmV2Cc;hrmCc;hrmCcOWSMTXT;EmailCc;Cc";
		private const System.String DATE_COLUMN_DEFAULT_MAPPING = "hrmV2Date;hrmDate;Date;EmailDate";
		private const System.String BCC_COLUMN_DEFAULT_MAPPING = "hrmBcc;Bcc;EmailBCC;EmailBcc;BCC";
		private const System.String RECEIVED_COLUMN_MAPPING = "hrmV2Recieved;hrmReceived;hrmReceivedOWSTEXT;EmailReceived;Received";
		private const System.String REPLYTO_COLUMN_MAPPING = "hrmReplyTo;hrmReplyToOWSTEXT;EmailReplyTo;Reply-To;ReplyTo";
		private const System.String REFERENCES_COLUMN_MAPPING = "hrmReferences;hrmReferencesOWSTEXT;References;EmailReferences";
		private const System.String INREPLYTO_COLUMN_MAPPING = "hrmInReplyTo;hrmInReplyToOWSTEXT;EmailInReplyTo;In-Reply-To;InReplyTo";
		private const System.String HASATTACHMENT_COLUMN_MAPPING = "hrmV2HasAttachments;hrmHasAttachments;hrmHasAttachmentsOWSTEXT;Attachments;HasAttachments;WithAttachments";
		private const System.String IMPORTANCE_COLUMN_MAPPING = "hrmImportance;hrmImportanceOWSTEXT;Importance";
		private const System.String PRIORITY_COLUMN_MAPPING = "hrmPriority;Priority";
		private const System.String SENSITIVITY_COLUMN_MAPPING = "hrmSensitivity;Sensitivity";
		private const System.String CATEGORIES_COLUMN_MAPPING = "hrmCategories;Categories";
		private const System.String MESSAGEID_COLUMN_MAPPING = "hrmMessageID;MessageID";
		private const System.String CONVERSATION_ID_COLUMN_MAPPING = "hrmV2ConversationID;hrmConversationID;ConversationID";
		private const System.String CONVERSATION_INDEX_COLUMN_MAPPING = "hrmV2ConversationIndex;hrmConversationIndex;hrmConversationIndexOWSTEXT;Conversation-Index;ConversationIndex";
		private const System.String CONVERSATION_TOPIC_COLUMN_MAPPING = "hrmV2ConversationTopic;hrmConversationTopic;hrmConversationTopicOWSTEXT;Conversation-Topic;ConversationTopic";
		private const System.String SAVED_SHAREPOINT_LOCATION_COLUMN_MAPPING = "SavedSharePointLocation";
		private const System.String MAIL_PREVIEW_DATA_COLUMN_MAPPING = "hrmV2MailPreviewData;hrmMailPreviewData;hrmMailPreviewDataOWSMTXT;MailPreviewData";
		private const System.String EVAULT_DOWNLOAD_URL_COLUMN_MAPPING = "EvaultDownloadUrl";
		private const System.String MESSAGE_CLASS_COLUMN_MAPPING = "hrmMessageClass;MessageClass";
		private const System.String BODY_COLUMN_MAPPING = "hrmBody;Body";
		private const System.String RTF_COLUMN_MAPPING = "hrmRTF;RTF";
		private const System.String HTML_COLUMN_MAPPING = "hrmHTML;HTML";

        /// <summary>
        /// Maps a header name to its candidate-column string; keys are matched exactly and
        /// case-sensitively, so "CC" finds a value but "Cc" does not.
        /// </summary>
        private static java.util.Map _defaultColumnsToHeaders = new java.util.HashMap();
        /// <summary>
        /// Holds header names in the order they were added, which is the order getAllMappedHeaders
        /// exposes; because it is a list, adding the same name twice keeps both entries.
        /// </summary>
        private static java.util.List _defaultColumnsHeaders = new java.util.ArrayList();

        private static java.util.logging.Logger LOG = java.util.logging.Logger.getLogger(typeof(MailHeadersDefaultMapping).FullName);
		
		static MailHeadersDefaultMapping()
		{
			// Importance through Saved-SharePoint-Location are mapped here unconditionally but
			// listed only in embedded-window mode, so a lookup for "Priority" succeeds even when
			// "Priority" is absent from the header list.
			_defaultColumnsToHeaders.put("From",FROM_COLUMN_DEFAULT_MAPPING);
			_defaultColumnsToHeaders.put("To",TO_COLUMN_DEFAULT_MAPPING);
			_defaultColumnsToHeaders.put("Subject",SUBJECT_COLUMN_DEFAULT_MAPPING);
			_defaultColumnsToHeaders.put("OriginalSubject",ORIGINAL_SUBJECT_COLUMN_DEFAULT_MAPPING);
			_defaultColumnsToHeaders.put("CC",CC_COLUMN_DEFAULT_MAPPING);
			_defaultColumnsToHeaders.put("Date",DATE_COLUMN_DEFAULT_MAPPING);
			_defaultColumnsToHeaders.put("Received",RECEIVED_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Reply-To",REPLYTO_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("References", REFERENCES_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("In-Reply-To",INREPLYTO_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Attachments",HASATTACHMENT_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Importance",IMPORTANCE_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Priority",PRIORITY_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Sensitivity",SENSITIVITY_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Categories",CATEGORIES_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Message-ID",MESSAGEID_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Conversation-Id",CONVERSATION_ID_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Conversation-Index",CONVERSATION_INDEX_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Conversation-Topic",CONVERSATION_TOPIC_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("Saved-SharePoint-Location",SAVED_SHAREPOINT_LOCATION_COLUMN_MAPPING);
			_defaultColumnsToHeaders.put("MessageClass",MESSAGE_CLASS_COLUMN_MAPPING);

			_defaultColumnsHeaders.add("From");
			_defaultColumnsHeaders.add("To");
			_defaultColumnsHeaders.add("Subject");
			_defaultColumnsHeaders.add("OriginalSubject");
		    _defaultColumnsHeaders.add("CC");
		    _defaultColumnsHeaders.add("Date");
			_defaultColumnsHeaders.add("Received");
			_defaultColumnsHeaders.add("Reply-To");
			_defaultColumnsHeaders.add("References");
			_defaultColumnsHeaders.add("In-Reply-To");
			_defaultColumnsHeaders.add("Attachments");
			_defaultColumnsHeaders.add("MessageClass");
			// The Outlook-only headers are appended right after MessageClass, so in an embedded
			// window the list continues Importance, Priority and so on through
			// Saved-SharePoint-Location before any optional group below.
			if (JUIUtil.EMBEDDED_WINDOW) {
				populateOutlookColumns(); 
			}
			// Each optional group adds to both collections together, so a header it lists can also
			// be resolved; the order of these blocks fixes the list order: Bcc, then Body, RTF and
			// HTML, then MailPreviewData, then the EVault entry.
			if (exposeBcc()) {
				_defaultColumnsToHeaders.put("Bcc", BCC_COLUMN_DEFAULT_MAPPING);
				_defaultColumnsHeaders.add("Bcc");
			}
			if (addMetadata()) {
				_defaultColumnsToHeaders.put("Body", BODY_COLUMN_MAPPING);
				_defaultColumnsHeaders.add("Body");
				_defaultColumnsToHeaders.put("RTF", RTF_COLUMN_MAPPING);
				_defaultColumnsHeaders.add("RTF");
				_defaultColumnsToHeaders.put("HTML", HTML_COLUMN_MAPPING);
				_defaultColumnsHeaders.add("HTML");
			}
			if (saveMailPreviewData()) {
				_defaultColumnsToHeaders.put("MailPreviewData", MAIL_PREVIEW_DATA_COLUMN_MAPPING);
				_defaultColumnsHeaders.add("MailPreviewData");
			}
			if(isEVaultSupported()) {
				// The EVault column name serves as both the header key and its single candidate
				// column, so looking up "EvaultDownloadUrl" returns that same string.
				_defaultColumnsToHeaders.put(EVAULT_DOWNLOAD_URL_COLUMN_MAPPING,
						                     EVAULT_DOWNLOAD_URL_COLUMN_MAPPING);
				_defaultColumnsHeaders.add(EVAULT_DOWNLOAD_URL_COLUMN_MAPPING);
			}
		}
		/// <summary>
		/// Appends to the header list only, because the matching map entries already exist; being
		/// public, a further call after static construction appends the same nine names again as
		/// duplicates.
		/// </summary>
		public static void  populateOutlookColumns()
		{
			_defaultColumnsHeaders.add("Importance");
			_defaultColumnsHeaders.add("Priority");
			_defaultColumnsHeaders.add("Sensitivity");
			_defaultColumnsHeaders.add("Categories");
			_defaultColumnsHeaders.add("Message-ID");
			_defaultColumnsHeaders.add("Conversation-Id");
			_defaultColumnsHeaders.add("Conversation-Index");
			_defaultColumnsHeaders.add("Conversation-Topic");
			_defaultColumnsHeaders.add("Saved-SharePoint-Location");
		}

		/// <summary>
		/// Reads the current setting on each call, while the static constructor keeps whatever its
		/// one call returned.
		/// </summary>
		public static System.Boolean exposeBcc()
		{
			return MailIntegrationConfiguration.getMailIntegrationConfiguration().getExposeBcc();
		}

        public static System.Boolean addMetadata()
        {
            return MailIntegrationConfiguration.getMailIntegrationConfiguration().getAddMetadata();
        }
        
        /// <summary>
        /// Both conditions must hold, and because of short-circuit evaluation the email
        /// configuration is fetched only when enterprise content is shown.
        /// </summary>
        public static bool saveMailPreviewData() {
			if (JUIUtil.showEnterpriseContent() && 
				ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().SaveMailPreviewData)
				return true;
			return false;
		}
		
        /// <summary>
        /// Uses the same gate as saveMailPreviewData but tests SupportEvault, so both features
        /// require enterprise content to be shown.
        /// </summary>
        public static bool isEVaultSupported() {
			if (JUIUtil.showEnterpriseContent() && 
				ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().SupportEvault)
				return true;
			return false;
		}
		
		/// <summary>
		/// Returns the raw semicolon-separated string, so "Date" yields
		/// "hrmV2Date;hrmDate;Date;EmailDate", while an unknown or differently cased header yields
		/// null from HashMap.get.
		/// </summary>
		public static System.String getMappedFieldForColumn(System.String columnName)
		{
			return (System.String) _defaultColumnsToHeaders.get(columnName);
		}
		
		/// <summary>
		/// Returns the shared list itself, not a copy, so anything a caller adds or removes changes
		/// what every later caller sees.
		/// </summary>
		public static java.util.List getAllMappedHeaders()
		{
			return _defaultColumnsHeaders;
		}
	}
}
