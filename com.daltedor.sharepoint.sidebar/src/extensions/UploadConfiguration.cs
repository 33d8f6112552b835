/*
 * Exposes upload settings, such as check-in mode, content-type prompting, versioning, overwrite,
 * title and comment options, as typed getters and setters over the key/value calls inherited from
 * ProvisionedItem. One shared instance is created from the Activator's settings provider when the
 * type initializes. For check-in mode, content-type prompting and the missing-required-fields
 * warning, a value found in the Activator's preference store comes before the provisioned setting
 * and makes that setting read-only. Check-in mode is kept as the text "ask", "always" or "never"
 * and converted to and from the int constants below. Booleans are written as Boolean.toString
 * text.
 */
using com.daltedor.common;
using com.daltedor.settings;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.extensions
{

	public class UploadConfiguration : ProvisionedItem
	{
		/// <summary>
		/// Sentinel returned by getIntFromString when the text is missing or matches none of the
		/// three check-in words. It is never written back as text.
		/// </summary>
		private const int NOTSET = -1;
		/// <summary>
		/// Check-in modes returned by getAskForCheckIn and accepted by setAskForCheckIn. They are
		/// stored as "ask" (0), "always" (1) and "never" (2).
		/// </summary>
		public const int ASK = 0;
		public const int CHECKIN = 1;
		public const int NOTCHECKIN = 2;
		private const string ChangeCommentTextMaxLength = "ChangeCommentTextMaxLength";
		private const string MetadataUpdateComment = "MetadataUpdateComment";
		private const string CommentProperty = "Comment";
		private const string WarnOnFailingValidationRulesKey = "WarnOnFailingValidationRules";
		private const string AddNewVersionKey = "AddNewVersion";
		private const string AddNewVersionRememberStateKey = "AddNewVersion\\\\Remember";
		private const string OverwriteKey = "Overwrite";
		public const string WarnOnMissingRequiredPropertiesKey = "WarnOnMissingRequiredProperties";
		private const string OpenPropertiesWindowEveryUploadKey = "OpenPropertiesWindowEveryUpload";
		public const string PromptForContentTypeKey = "PromptForContentType";
		public const string AutoCheckInDocumentsKey = "AutoCheckInDocuments";
		private const string DeleteDocumentsWithEmptyRequiredFieldsKey = "DeleteDocumentsWithEmptyRequiredFields";
		private const string AddNewVersionDelay = "AddNewVersionDelay";
		private const string SetTitleOnUploadKey = "SetTitleOnUpload";
		private const string ExcludeListValueName = "ExcludeList";
		private const string DoNotOverrideValueName = "DoNotOverride";
		private const string EnhanceContentTypeDialogKey = "EnhanceContentTypeDialog";
		private const string CommentsColumnNameValueName = "CommentsColumnName";
		private const string ContentTypeAlphabeticOrderKeyName = "ContentTypeAlphabeticOrder";
		private const string SetNotesItemPropertyOnDragKey = "SetNotesItemPropertyOnDrag";
		public const string OverrideExtraChar = "x";
		private const string PropertyEditorUrlKey = "PropertyEditorUrl";
		private const string AllowExtensionOverride = "AllowExtensionOverride";

		/// <summary>
		/// Shared instance handed out by getUploadConfiguration. It is assigned once, in the static
		/// constructor.
		/// </summary>
		private static UploadConfiguration config;

		static UploadConfiguration()
		{
			config = new UploadConfiguration(com.daltedor.common.Activator.getSettingsProvider());
		}

		/// <summary>
		/// Copies the given values into the settings. A null argument is skipped. So is any setting
		/// that isAsk...ReadOnly reports as locked, whether by the preference store or by the base
		/// class. After that, base.upgrade runs.
		/// </summary>
		public virtual void upgrade(Boolean askForContentType, Boolean warnAboutCheckIn, Integer askForCheckIn)
		{
			if (askForCheckIn != null && !isAskForCheckInReadOnly())
			{
				setAskForCheckIn(askForCheckIn.intValue());
			}
			if (askForContentType != null && !isAskForContentTypeReadOnly())
			{
				setAskForContentType(askForContentType.booleanValue());
			}
			if (warnAboutCheckIn != null && !isWarnAboutMissingRequiredFieldsReadOnly())
			{
				setWarnAboutMissingRequiredFields(warnAboutCheckIn.booleanValue());
			}
			base.upgrade();
		}

		public UploadConfiguration(ISettingsProvider settings) : base(settings, "")
		{
		}

		/// <summary>
		/// Returns milliseconds. The stored value is multiplied by 1000, so a stored 3 yields 3000,
		/// and the 2 passed to getIntValue gives 2000.
		/// </summary>
		public virtual int getAddNewVersionDelay()
		{
			return getIntValue("AddNewVersionDelay", 2) * 1000;
		}

		public virtual bool getAddNewVersion()
		{
			return getBooleanValue("AddNewVersion", true);
		}

		public virtual bool getOverwrite()
		{
			return getBooleanValue("Overwrite", false);
		}

		public virtual bool isAddNewVersionReadOnly()
		{
			return isReadOnly("AddNewVersion");
		}

		public virtual bool isOverwriteReadOnly()
		{
			return isReadOnly("Overwrite");
		}

		public virtual bool getAllowExtensionOverride()
		{
			return getBooleanValue("AllowExtensionOverride", false);
		}

		/// <summary>
		/// Returns the single instance built in the static constructor. Callers share its state.
		/// </summary>
		public static UploadConfiguration getUploadConfiguration()
		{
			return UploadConfiguration.config;
		}

		public virtual bool getOrderContentTypesAlphabetically()
		{
			return getBooleanValue("ContentTypeAlphabeticOrder", false);
		}

		public virtual string getPropertyEditorUrl()
		{
			return getValue("PropertyEditorUrl");
		}

		public virtual bool useMetadataUpdateComment()
		{
			return getBooleanValue("MetadataUpdateComment", false);
		}

		public virtual string getMetadataUpdateComment()
		{
			return getProperty("MetadataUpdateComment", "Comment");
		}

		/// <summary>
		/// The -1 passed here matches the NOTSET sentinel value.
		/// </summary>
		public virtual int getChangeCommentTextMaxLength()
		{
			return getIntValue("ChangeCommentTextMaxLength", -1);
		}

		public virtual bool getOpenPropertiesWindowEveryUpload()
		{
			return getBooleanValue("OpenPropertiesWindowEveryUpload", false);
		}

		/// <summary>
		/// The preference store wins when it holds a recognized word. Otherwise the
		/// AutoCheckInDocuments setting is parsed. Anything unrecognized or missing becomes ASK.
		/// Example: store empty (-1) and setting "Never" returns 2; both empty returns 0.
		/// </summary>
		public virtual int getAskForCheckIn()
		{
			int askForCheckInFromPreferenceStore = getAskForCheckInFromPreferenceStore().intValue();
			if (askForCheckInFromPreferenceStore != -1)
			{
				return askForCheckInFromPreferenceStore;
			}
			int askForCheckIn = UploadConfiguration.getIntFromString(getValue(AutoCheckInDocumentsKey));
			return (askForCheckIn != -1) ? askForCheckIn : ASK;
		}

		/// <summary>
		/// A preference store value can only be Boolean.TRUE or null (see
		/// getBooleanFromPreferenceStore). So the store can force prompting on, but it never forces
		/// it off.
		/// </summary>
		public virtual bool getAskForContentType()
		{
			Boolean booleanFromPreferenceStore = getAskForContentTypeFromPreferenceStore();
			if (booleanFromPreferenceStore != null)
			{
				return booleanFromPreferenceStore.booleanValue();
			}
			return getBooleanValue("PromptForContentType", false);
		}

		/// <summary>
		/// Same precedence as getAskForContentType. Here the setting's fallback is true rather than
		/// false.
		/// </summary>
		public virtual bool getWarnAboutMissingRequiredFields()
		{
			Boolean warnAboutMissingRequiredFieldsFromPreferenceStore = getWarnAboutMissingRequiredFieldsFromPreferenceStore();
			if (warnAboutMissingRequiredFieldsFromPreferenceStore != null)
			{
				return warnAboutMissingRequiredFieldsFromPreferenceStore.booleanValue();
			}
			return getBooleanValue("WarnOnMissingRequiredProperties", true);
		}

		/// <summary>
		/// Unlike getAskForCheckIn, this reads the provisioned value through getProvisionedValue.
		/// It does not map NOTSET to ASK, so it can return -1 when neither source holds a
		/// recognized word.
		/// </summary>
		public virtual int getProvisionedAskForCheckIn()
		{
			int askForCheckInFromPreferenceStore = getAskForCheckInFromPreferenceStore().intValue();
			if (askForCheckInFromPreferenceStore != -1)
			{
				return askForCheckInFromPreferenceStore;
			}
			return UploadConfiguration.getIntFromString(getProvisionedValue("AutoCheckInDocuments"));
		}

		/// <summary>
		/// A true in the preference store locks the setting, which is why upgrade and any caller
		/// checking this will not overwrite it.
		/// </summary>
		public virtual bool isAskForContentTypeReadOnly()
		{
			return getAskForContentTypeFromPreferenceStore() != null || isReadOnly("PromptForContentType");
		}

		public virtual bool isWarnAboutMissingRequiredFieldsReadOnly()
		{
			return getWarnAboutMissingRequiredFieldsFromPreferenceStore() != null || isReadOnly("WarnOnMissingRequiredProperties");
		}

		/// <summary>
		/// Any recognized word in the preference store locks the check-in setting, including
		/// "never".
		/// </summary>
		public virtual bool isAskForCheckInReadOnly()
		{
			return getAskForCheckInFromPreferenceStore().intValue() != -1 || isReadOnly("AutoCheckInDocuments");
		}

		public virtual bool isOpenPropertiesWindowEveryUploadReadOnly()
		{
			return isReadOnly("OpenPropertiesWindowEveryUpload");
		}

		/// <summary>
		/// A value other than 0, 1 or 2 is stored as "". Reading that back through getIntFromString
		/// yields NOTSET, which getAskForCheckIn then reports as ASK.
		/// </summary>
		public virtual void setAskForCheckIn(int value)
		{
			setValue("AutoCheckInDocuments", UploadConfiguration.getStringFromInt(value));
		}

		public virtual void setAskForContentType(bool value)
		{
			setValue("PromptForContentType", Boolean.toString(value));
		}

		public virtual void setWarnAboutMissingRequiredFields(bool value)
		{
			setValue("WarnOnMissingRequiredProperties", Boolean.toString(value));
		}

		public virtual void setOpenPropertiesWindowEveryUpload(bool value)
		{
			setValue("OpenPropertiesWindowEveryUpload", Boolean.toString(value));
		}

		/// <summary>
		/// Returns null when the property is empty. Otherwise it splits on ";", so "Notes;Remarks"
		/// yields two names.
		/// </summary>
		public virtual string[] getCommentsColumnNameValue()
		{
			string property = getProperty("EnhanceContentTypeDialog", "CommentsColumnName");
			if (!JTextUtil.notEmpty(property))
			{
				return null;
			}
			return java.lang.String.instancehelper_split(property, ";");
		}

		public virtual bool getWarnAboutFailingValidationRules()
		{
			return getBooleanValue("WarnOnFailingValidationRules", true);
		}

		/// <summary>
		/// The write happens only while AddNewVersionRememberState is true. Otherwise the call
		/// changes nothing, and getAddNewVersion keeps returning the earlier value.
		/// </summary>
		public virtual void setAddNewVersion(bool value)
		{
			if (AddNewVersionRememberState())
			{
				setValue("AddNewVersion", Boolean.toString(value));
			}
		}

		public virtual void setOverwrite(bool value)
		{
			this.setValue("Overwrite", Boolean.toString(value));
		}

		public virtual void setAllowExtensionOverride(bool value)
		{
			this.setValue("AllowExtensionOverride", Boolean.toString(value));
		}

		public virtual void setEnhanceContentTypeDialog(bool value)
		{
			this.setValue("EnhanceContentTypeDialog", Boolean.toString(value));
		}

		public virtual bool isEnhanceContentTypeDialogReadOnly()
		{
			return isReadOnly(EnhanceContentTypeDialogKey);
		}

		public virtual bool AddNewVersionRememberState()
		{
			return getBooleanValue(AddNewVersionRememberStateKey, true);
		}

		/// <summary>
		/// Matching ignores case, so "ALWAYS" and "Always" both map to CHECKIN. Null or any other
		/// text returns NOTSET.
		/// </summary>
		private static int getIntFromString(string value)
		{
			if (string.Equals("ask", value, System.StringComparison.OrdinalIgnoreCase))
			{
				return ASK;
			}
			if (string.Equals("never", value, System.StringComparison.OrdinalIgnoreCase))
			{
				return NOTCHECKIN;
			}
			if (string.Equals("always", value, System.StringComparison.OrdinalIgnoreCase))
			{
				return CHECKIN;
			}
			return NOTSET;
		}

		/// <summary>
		/// Inverse of getIntFromString for 0, 1 and 2. Example: 1 becomes "always", which is read
		/// back as 1.
		/// </summary>
		private static string getStringFromInt(int value)
		{
			return value switch
			{
				0 => "ask", 
				2 => "never", 
				1 => "always", 
				_ => "", 
			};
		}

		/// <summary>
		/// Maps a true-looking store value to Boolean.TRUE and everything else to null, including
		/// an explicit false. Null means "not set in the store" to every caller.
		/// </summary>
		private static Boolean getBooleanFromPreferenceStore(string key)
		{
			string storeProperty = Activator.getStoreProperty(key);
			if (!JTextUtil.isTrue(storeProperty))
			{
				return null;
			}
			return Boolean.TRUE;
		}

		private Boolean getWarnAboutMissingRequiredFieldsFromPreferenceStore()
		{
			return UploadConfiguration.getBooleanFromPreferenceStore("WarnOnMissingRequiredProperties");
		}

		private Boolean getAskForContentTypeFromPreferenceStore()
		{
			return UploadConfiguration.getBooleanFromPreferenceStore("PromptForContentType");
		}

		/// <summary>
		/// Never null. A missing or unrecognized store value is wrapped as -1, which the callers
		/// test for.
		/// </summary>
		private Integer getAskForCheckInFromPreferenceStore()
		{
			return Integer.valueOf(UploadConfiguration.getIntFromString(Activator.getStoreProperty("AutoCheckInDocuments")));
		}

		private Boolean getOpenPropertiesWindowEveryUploadFromPreferenceStore()
		{
			return UploadConfiguration.getBooleanFromPreferenceStore("OpenPropertiesWindowEveryUpload");
		}

		public virtual string getSetTitleOnUploadExcludeList()
		{
			return getProperty("SetTitleOnUpload", "ExcludeList");
		}

		public virtual void setSetTitleOnUploadExcludeList(string aValue)
		{
			setProperty("SetTitleOnUpload", "ExcludeList", aValue);
		}

		/// <summary>
		/// Returns true unless the DoNotOverride property under SetTitleOnUpload reads as true. So
		/// a missing property leaves overriding on.
		/// </summary>
		public virtual bool overrideTitleOnUpload()
		{
			return !JTextUtil.isTrue(getProperty("SetTitleOnUpload", "DoNotOverride"));
		}

		public virtual bool getEnhanceContentTypeDialog()
		{
			return getBooleanValue("EnhanceContentTypeDialog", false);
		}

		public virtual bool isAllowExtensionOverrideReadOnly()
		{
			return isReadOnly("AllowExtensionOverride");
		}

		public virtual bool getDeleteDocumentsWithEmptyRequiredFields()
		{
			return getBooleanValue("DeleteDocumentsWithEmptyRequiredFields", false);
		}

		public virtual void setDeleteDocumentsWithEmptyRequiredFields(bool aValue)
		{
			setValue("DeleteDocumentsWithEmptyRequiredFields", Boolean.toString(aValue));
		}

		public virtual bool isDeleteDocumentsWithEmptyRequiredFieldsReadOnly()
		{
			return isReadOnly("DeleteDocumentsWithEmptyRequiredFields");
		}

		public virtual void setWarnAboutFailingValidationRules(bool aValue)
		{
			setValue("WarnOnFailingValidationRules", Boolean.toString(aValue));
		}

		public virtual bool isWarnAboutFailingValidationRulesReadOnly()
		{
			return isReadOnly("WarnOnFailingValidationRules");
		}

		public virtual string getNotesItemPropertySetOnDrag()
		{
			return getValue("SetNotesItemPropertyOnDrag");
		}

		public virtual string getNotesItemPropertySetOnDragValue()
		{
			// The property named Value under SetNotesItemPropertyOnDrag, passed through
			// valOrDefault with "1" as the default.
			return JTextUtil.valOrDefault(getProperty("SetNotesItemPropertyOnDrag", "Value"), "1");
		}
	}
}
