/*
 * Exposes email-handling preferences as typed properties over string keys held by an
 * ISettingsProvider, through the read, write and read-only helpers inherited from ProvisionedItem.
 * Most getters parse a stored string with a fallback default, and most setters store the value's
 * ToString() text, so booleans are written as "True" or "False". Several properties combine keys:
 * AddNewVersion, DeleteOnSave and AlwaysMarkEmails each depend on a second setting when read or
 * written, and the Is...ReadOnly properties report whether a key may be changed. Nested keys are
 * formed by joining names with a backslash.
 */
using System;
using com.daltedor.settings;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
	/// <summary>
	/// Separate from the add-in's own EmailConfiguration subclass, which adds its keys under the
	/// PromptToSaveEmailOnSend path.
	/// </summary>
	public class EmailConfiguration : ProvisionedItem
	{
		private const string AddNewVersionKey = "AddNewVersion";
		/// <summary>
		/// Subkey under AddNewVersion; the AddNewVersion setter only stores a value while this
		/// reads true.
		/// </summary>
		private const string AddNewVersionRememberStateKey = AddNewVersionKey + "\\Remember";

		private const string DeleteOnSaveKey = "DeleteOnSave";
		private const string DeleteOnSavePersistKey = DeleteOnSaveKey + "\\Remember";
        
        private const string ReplaceAttachmentsWithLinksKey = "ReplaceAttachmentsWithLinks";
        private const string PromptToReplaceAttachmentsWithLinksKey = "PromptToReplaceAttachmentsWithLinks";
        private const string PromptToReplaceAttachmentsWithLinksDomainsKey = "Domains";
		private const string DoneCollectingKey = "DoneCollecting";



		private const string SiteProvisionedVerifyAccessKey = "SiteProvisionedVerifyAccess";
		private const string VerifyAccessDisabledHostsKey = "VerifyAccessDisabledHosts";
		private const string VerifyLinksAccessKey = "VerifyLinksAccess";
		private const string VerifyRecipientsAccessKey = "VerifyRecipientsAccess";
		private const string VerifyRecipientsAccessCheckedKey = VerifyRecipientsAccessKey + "\\Checked";
		private const string VerifyRecipientsEmailResolverKey = "VerifyRecipientsEmailResolver";
		private const string ShowVerifyLinksRibbonButtonKey = "ShowVerifyLinksRibbonButton";

		private const string PromptToSaveEmailOnSendKey = "PromptToSaveEmailOnSend";
		private const string SaveConversationInTheSameLocationKey = "SaveConversationInTheSameLocation";
		private const string ShareLinksOnSendKey = "ShareLinksOnSend";
		private const string HideSaveOnSendButtonKey = "HideSaveOnSendButton";
		private const string HideSaveMessageButtonKey = "HideSaveMessageButton";
		private const string OverwriteKey = "Overwrite";
		/// <summary>
		/// Accepted values for PromptToSaveEmailOnSend; stored text is compared to these without
		/// regard to case.
		/// </summary>
		public const string SaveOnSendAlways = "always";
		public const string SaveOnSendNever = "never";
		public const string SaveOnSendRemember = "remember";
		private const string UploadRestrictedItemsKey = "UploadRestrictedItems";
		private const string AllowSavingDraftMailsKey = "AllowSavingDraftMails";
		private const string DoNotSelectLastSavedLocationByDefaultKey = "DoNotSelectLastSavedLocationByDefault";
		private const string DisableFieldsResolvingKey = "DisableFieldsResolving";
		private const string SaveMailPreviewDataKeyName = "SaveMailPreviewData";


		private const string SupportEvaultKey = "SupportEvault";
		private const string EvaultUrlValue = "EvaultUrl";

		private const string ResolveSMTPAddressOnSendKey = "ResolveSMTPAddressOnSend";
		private const string ResolveDateOnSendKey = "ResolveDateOnSend";
		private const string AlwaysMarkEmailsKey = "AlwaysMarkEmails";
		private const string MarkParentOfAttachmentKey = "MarkParentOfAttachment";
		private const string SaveTemporaryMessageOnUploadKey = "SaveTemporaryMessageOnUpload";
		private const string SyncTimeoutForGroupMailboxKey = "SyncTimeoutForGroupMailbox";

		public EmailConfiguration(ISettingsProvider settings) : base(settings, String.Empty) { }

		public bool SaveSharepointLocation
		{
			get
			{
				// AlwaysMarkEmails goes through ShouldAlwaysMarkEmail, so this reflects the
				// combined rule rather than the raw stored key.
				return SaveConversationInTheSameLocation || AlwaysMarkEmails;
			}
		}

		public int SyncTimeoutForGroupMailbox
		{
			get 
			{
				// 25000 is returned when the key is absent.
				return getIntValue(SyncTimeoutForGroupMailboxKey, 25000);
			}
		}

		public bool SaveTemporaryMessageOnUpload
		{
			get { return getBooleanValue(SaveTemporaryMessageOnUploadKey, false); }
		}

		public bool ResolveDateOnSend
		{
			get { return getBooleanValue(ResolveDateOnSendKey, true); }
		}

		public bool ResolveSMTPAddressOnSend
		{
			get { return getBooleanValue(ResolveSMTPAddressOnSendKey, true); }
		}


		public bool SupportEvault
		{
            get { return getBooleanValue(SupportEvaultKey, false); } 
            set { setValue(SupportEvaultKey, value.ToString()); }
		}

		public string EvaultUrl
		{
			// Reads an EvaultUrl property nested under the SupportEvault key, not a separate
			// top-level key.
			get { return getProperty(SupportEvaultKey, EvaultUrlValue); }
		}

		public bool DisableFieldsResolving
		{
		    get { return getBooleanValue(DisableFieldsResolvingKey, false); }
		}

		public bool SaveMailPreviewData
		{
			get
			{
				return getBooleanValue(SaveMailPreviewDataKeyName, true);
			}
		}
		
		public bool DoNotSelectLastSavedLocationByDefault
		{
			get { return getBooleanValue(DoNotSelectLastSavedLocationByDefaultKey, false); }
		}

		public bool AllowSavingDraftMails
		{
			get
			{ 
				string value = getValue(AllowSavingDraftMailsKey);
				bool result;
				// Only a value that parses as false disables this; a missing or unparseable value
				// gives true. Example: null fails TryParse, so !false || … returns true; "False"
				// parses, so the result is false.
				return !Boolean.TryParse(value, out result) || result;
			}
		} 

		public bool UploadRestrictedItems
		{
			get
			{
				// Read through getProvisionedValue rather than getValue, and unlike
				// AllowSavingDraftMails, a missing or unparseable value gives false.
				string value = getProvisionedValue(UploadRestrictedItemsKey);
				bool result;
				return Boolean.TryParse(value, out result) ? result : false;
			}
		}

		public bool SaveConversationInTheSameLocation
		{
			get 
			{ 
				return getBooleanValue(SaveConversationInTheSameLocationKey, false); 
			}
			set { setValue(SaveConversationInTheSameLocationKey, value.ToString()); }
		}

		public bool AlwaysMarkEmails
		{
			get
			{
				return ShouldAlwaysMarkEmail();
			}
			// Stores the raw key; after a write the key is defined, so the combined getter returns
			// the isTrue result for the stored value.
			set { 
				setValue(AlwaysMarkEmailsKey, value.ToString()); 
			}
		}

		public bool MarkParentOfAttachment
		{
			get
			{
				return getBooleanValue(MarkParentOfAttachmentKey, false);
			}
			set
			{
				setValue(MarkParentOfAttachmentKey, value.ToString());
			}
		}

		private bool ShouldAlwaysMarkEmail()
		{
			bool SaveConversationInTheSameLocationIsChecked = SaveConversationInTheSameLocation;
			BooleanTriState alwaysMarkEmails = getBooleanValue(AlwaysMarkEmailsKey);

			// When SaveConversationInTheSameLocation is on and AlwaysMarkEmails has never been
			// set, the result is false whatever default isTrue would apply; in every other case
			// the result is alwaysMarkEmails.isTrue(true).
			return (!SaveConversationInTheSameLocationIsChecked || alwaysMarkEmails != BooleanTriState.NotDefined) && alwaysMarkEmails.isTrue(true);
		}

		public bool AddNewVersion
		{
			get
			{
				return getBooleanValue(AddNewVersionKey, true);
			}
			set
			{
				// Writes are silently dropped when the remember flag is false, so the getter keeps
				// returning the earlier stored value or the default true.
				if (AddNewVersionRememberState)
					setValue(AddNewVersionKey, value.ToString());   
			}
		}

		/// <summary>
		/// Same read-only check pattern as IsOverwriteReadOnly, IsPromptToSaveEmailOnSendReadOnly
		/// and IsDeleteOnSaveReadOnly, each on its own key.
		/// </summary>
		public bool IsAddNewVersionReadOnly
		{
			get
			{
				return isReadOnly(AddNewVersionKey);
			}
		}

		public bool AddNewVersionRememberState
		{
			get
			{
				return getBooleanValue(AddNewVersionRememberStateKey, true);
			}
		}

		public bool Overwrite
		{
			get
			{
				return getBooleanValue(OverwriteKey, false);
			}
			set
			{
				setValue(OverwriteKey, value.ToString());
			}
		}

		public bool IsOverwriteReadOnly
		{
			get
			{
				return isReadOnly(OverwriteKey);
			}
		}

		public string PromptToSaveEmailOnSend
		{
			get
			{
				var value = getValue(PromptToSaveEmailOnSendKey);
				// A missing or unrecognised value reads as SaveOnSendNever. Any other stored text is returned
				// lower-cased, so callers can compare it ordinally against the SaveOnSend
				// constants.
				return value == null || (!IsSaveOnSendAlways(value) && !IsSaveOnSendRemember(value)) ? SaveOnSendNever :value.ToLowerInvariant();
			}
			set
			{
                                // Stored exactly as given, with no validation or case change; the
                                // getter normalises on read.
                                setValue(PromptToSaveEmailOnSendKey, value);
			}
		}

		public bool IsPromptToSaveEmailOnSendReadOnly
		{
			get
			{
				return isReadOnly(PromptToSaveEmailOnSendKey);
			}
		}

		public bool DeleteOnSave
		{
			get 
			{ 
				// The persist flag gates the read, not the write: with DeleteOnSave\Remember
				// false, setting true is stored but still reads back false.
				return IsDeleteOnSavePersist && getBooleanValue(DeleteOnSaveKey, false); 
			}
			set {
				setValue(DeleteOnSaveKey, value.ToString());
			}
		}

		public bool IsDeleteOnSaveReadOnly
		{
			get 
			{
				return isReadOnly(DeleteOnSaveKey); 
			}
		}

		public bool IsDeleteOnSavePersist
		{
			get
			{
				return getBooleanValue(DeleteOnSavePersistKey, true);
			}
		}

		public string VerifyAccessDisabledHosts
		{
			get 
            { 
                return getValue(VerifyAccessDisabledHostsKey); 
            }
		}

		public bool SiteProvisionedVerifyAccess
		{
			get { return getBooleanValue(SiteProvisionedVerifyAccessKey, false); } 
		}

		public bool VerifyLinksAccess
		{
			get 
            { 
                return getBooleanValue(VerifyLinksAccessKey, false); 
            }
		}

		public bool VerifyRecipientsAccess
		{
			get 
            { 
                return getBooleanValue(VerifyRecipientsAccessKey, false); 
            }
		}

		public bool ShowVerifyLinksRibbonButton
		{
			get 
			{ 
                return getBooleanValue(ShowVerifyLinksRibbonButtonKey, false); 
			}
		}

		public bool VerifyRecipientsAccessChecked
		{
			get
			{ 
                // Stored under the Checked subkey of VerifyRecipientsAccess, and reads true when
                // absent.
                return getBooleanValue(VerifyRecipientsAccessCheckedKey, true); 
			}
			set
			{ 
                setValue(VerifyRecipientsAccessCheckedKey, value.ToString()); 
			}
		}

		public bool VerifyRecipientsAccessReadOnly
		{
			get 
			{ 
                // Checks the parent VerifyRecipientsAccess key, not the Checked subkey written by
                // VerifyRecipientsAccessChecked.
                return isReadOnly(VerifyRecipientsAccessKey); 
			}
		}

		public string VerifyRecipientsEmailResolver
		{
			get 
			{ 
				return getValue(VerifyRecipientsEmailResolverKey); 
			}
		}

        public bool ReplaceWithLinks
        {
            get { return getBooleanValue(ReplaceAttachmentsWithLinksKey, true); }
            set { setValue(ReplaceAttachmentsWithLinksKey, value.ToString()); }
        }

        public bool IsReplaceWithLinksReadOnly
        {
            get { return isReadOnly(ReplaceAttachmentsWithLinksKey); }
        }

        public bool IsPromptAboutReplaceAttsReadOnly
        {
            get { return isReadOnly(PromptToReplaceAttachmentsWithLinksKey); }
        }

        public PromptAboutReplaceAttsOptions PromptAboutReplaceAtts
        {
            get 
            {
                var value = getValue(PromptToReplaceAttachmentsWithLinksKey);
                // Boolean text is mapped to enum names before parsing, ignoring case: "TRUE"
                // becomes Always and "false" becomes Never.
                if (bool.TrueString.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                    value = PromptAboutReplaceAttsOptions.Always.ToString();
                else if (bool.FalseString.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                    value = PromptAboutReplaceAttsOptions.Never.ToString();
                
                // If FromString gives null for the remaining text, Always is used.
                return BaseHarmonyEnum<PromptAboutReplaceAttsOptions>.FromString(value)??
                    PromptAboutReplaceAttsOptions.Always;
            }
            set { setValue(PromptToReplaceAttachmentsWithLinksKey, value.ToString()); }
        }

        public string PromptAboutReplaceAttsDomains
        {
            // The domain list is a property nested under the prompt key, so it shares that key's
            // location in the settings.
            get { return getProperty(PromptToReplaceAttachmentsWithLinksKey, PromptToReplaceAttachmentsWithLinksDomainsKey); }
            set { setProperty(PromptToReplaceAttachmentsWithLinksKey, PromptToReplaceAttachmentsWithLinksDomainsKey, value); }
        }

        public bool ShareLinksOnSend
        { 
            get { return getBooleanValue(ShareLinksOnSendKey, true); }
            set { setValue(ShareLinksOnSendKey, value.ToString()); }
        }

        public bool HideSaveOnSendButton
        {
            get { return getBooleanValue(HideSaveOnSendButtonKey, false); }
            set { setValue(HideSaveOnSendButtonKey, value.ToString()); }
        }

        public bool HideSaveMessageButton
        {
            get { return getBooleanValue(HideSaveMessageButtonKey, false); }
            set { setValue(HideSaveMessageButtonKey, value.ToString()); }
        }

		public bool DoneCollecting
		{
			get { return getBooleanValue(DoneCollectingKey, false); }
			set { setValue(DoneCollectingKey, value.ToString()); }
		}

        /// <summary>
        /// Leaves a read-only PromptToReplaceAttachmentsWithLinks value as it is; otherwise the
        /// passed option is written through the PromptAboutReplaceAtts setter.
        /// </summary>
        public void Upgrade(PromptAboutReplaceAttsOptions promptToSaveAttachments)
        {
			if (!IsPromptAboutReplaceAttsReadOnly)
			{
				PromptAboutReplaceAtts = promptToSaveAttachments;
			}
        }

		/// <summary>
		/// Invariant-culture, case-insensitive match, so "ALWAYS" counts; a null value matches
		/// neither helper, and the PromptToSaveEmailOnSend getter handles null before calling them.
		/// </summary>
		static private bool IsSaveOnSendAlways(string value)
		{
			return String.Equals(value, SaveOnSendAlways, StringComparison.InvariantCultureIgnoreCase);
		}

		static private bool IsSaveOnSendRemember(string value)
		{
			return String.Equals(value, SaveOnSendRemember, StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
