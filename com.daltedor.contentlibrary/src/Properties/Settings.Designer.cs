namespace com.daltedor.contentlibrary.Properties {
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Diagnostics;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {


        public System.Collections.ArrayList getExcludedLibraryTemplates()
        {
            return new System.Collections.ArrayList(_excludedLibraryTemplates.Keys);
        }
        public System.Collections.ArrayList getExcludedLibraryTemplatesFromSettingsProvider()
        {
            return new System.Collections.ArrayList(_excludedLibraryTemplatesFromSettingsProvider.Keys);
        }
        public System.Collections.ArrayList getIncludedLibraryTemplates()
        {
            return new System.Collections.ArrayList(_includedLibraryTemplates.Keys);
        }
        public bool IsFieldAlwaysVisible(string field)
        {
            return IsContained(_alwaysVisibleFields, field);
        }
        public bool IsFieldQueryFirst(string field)
        {
            return IsContained(_queryFirstFields, field);
        }
        /// <summary>
        /// return true if the field belongs to the black list
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public bool IsFieldExcludedFromContentType(string field)
        {
            return IsContained(_excludedFromContentTypeFields, field);
        }
        public bool IsFieldExcludedFromQuery(string field)
        {
            return IsContained(_excludedFieldsFromQuery, field);
        }
        public bool IsFieldIncludedInQuery(string field)
        {
            return IsContained(_includedFieldsInQuery, field);
        }
        public bool IsFieldIncludedInListQuery(string field)
        {
            return IsContained(_includedListFieldsInQuery, field);
        }
        public bool IsItemCounterField(string field)
        {
            return IsContained(ItemCounterField, field);
        }
        public bool? IsLibraryTemplateIncluded(string templateNum)
        {
            if (IsContained(_includedLibraryTemplates, templateNum)) return true;
            else if (IsContained(_excludedLibraryTemplates, templateNum)) return false;
            else return null;
        }
        private bool IsContained(System.Collections.Hashtable container, string name)
        {
            return name != null && container.ContainsKey(name);
        }
        private bool IsContained(System.Collections.IList container, string name)
        {
            return name != null && container.Contains(name);
        }
        private readonly System.Collections.Hashtable _queryFirstFields = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _alwaysVisibleFields = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _excludedFromContentTypeFields = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _excludedFieldsFromQuery = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _includedFieldsInQuery = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _includedListFieldsInQuery = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _includedLibraryTemplates = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _excludedLibraryTemplates = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly System.Collections.Hashtable _excludedLibraryTemplatesFromSettingsProvider = com.daltedor.contentlibrary.sharepoint.SPUtils.CreateIgnoreCaseSyncHashtable();
        public Settings()
        {
            AddToSet(_alwaysVisibleFields, PreDefineList);
            AddToSet(_alwaysVisibleFields, "AlwaysVisibleFields");
            AddToSet(_queryFirstFields, QueryFirstFields);
            AddToSet(_excludedFromContentTypeFields, BlackList);
            AddToSet(_includedFieldsInQuery, FieldsToBeIncluded);
            AddToSet(_includedFieldsInQuery, "IncludedFieldsInQuery");
            if (com.daltedor.configurations.ViewConfiguration.ShowItemCounterFields.isTrue())
                AddToSet(_includedFieldsInQuery, ItemCounterField);
            AddToSet(_includedListFieldsInQuery, FieldsToBeIncludedInList);
            AddToSet(_includedListFieldsInQuery, "IncludedListFieldsInQuery");
            AddToSet(_includedLibraryTemplates, IncludedLibraryTemplates);
            AddToSet(_includedLibraryTemplates, "IncludedLibraryTemplates");
            RemoveFromSet(_includedLibraryTemplates, "ExcludedLibraryTemplates");
            AddToSet(_excludedLibraryTemplates, ExcludedLibraryTemplates);
            AddToSet(_excludedLibraryTemplates, "ExcludedLibraryTemplates");
            RemoveFromSet(_excludedLibraryTemplates, "IncludedLibraryTemplates");
            AddToSet(_excludedFieldsFromQuery, FieldsToBeExcluded);
            AddToSet(_excludedFieldsFromQuery, "ExcludedFieldsInQuery");
            AddToSet(_excludedLibraryTemplatesFromSettingsProvider, "ExcludedLibraryTemplates");
        }

        private void AddToSet(System.Collections.Hashtable vSet, System.Collections.ICollection values)
        {
            foreach (string value in values)
                vSet[value.Trim()] = true;
        }
        private string getSettings(string key)
        {
            return com.daltedor.utils.CultureUtils.NotEmpty(key) ? com.daltedor.configurations.BaseConfigurationElement.MainProvider.getValue(key) : null;
        }
        private void AddToSet(System.Collections.Hashtable vSet, string prefKey)
        {
            var setting =getSettings(prefKey);
            if (com.daltedor.utils.CultureUtils.NotEmpty(setting))
                AddToSet(vSet, setting.Split(','));
        }
        private void RemoveFromSet(System.Collections.Hashtable vSet, System.Collections.ICollection values)
        {
            foreach (string value in values)
                vSet.Remove(value.Trim());
        }
        private void RemoveFromSet(System.Collections.Hashtable vSet, string prefKey)
        {
            var setting = getSettings(prefKey);
            if (com.daltedor.utils.CultureUtils.NotEmpty(setting))
                RemoveFromSet(vSet, setting.Split(','));
        }

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int SearchRangeStartAt
        {
            get { return (int)this["SearchRangeStartAt"]; }
            set { this["SearchRangeStartAt"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("400")]
        public int SearchRangeCount
        {
            get { return (int)this["SearchRangeCount"]; }
            set { this["SearchRangeCount"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("/_layouts/Workflow.aspx")]
        public string DocumentWorkFlowForm
        {
            get { return (string)this["DocumentWorkFlowForm"]; }
            set { this["DocumentWorkFlowForm"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("/_layouts/WrkSetng.aspx")]
        public string DocLibWorkFlowSettingsPage
        {
            get { return (string)this["DocLibWorkFlowSettingsPage"]; }
            set { this["DocLibWorkFlowSettingsPage"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("/_layouts/listfeed.aspx")]
        public string DocLibFeedUrl
        {
            get { return (string)this["DocLibFeedUrl"]; }
            set { this["DocLibFeedUrl"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>CheckoutUser</string>\r\n  <string>Author</string>\r\n  <string>Editor</string>\r\n  <string>FileSizeDisplay</string>\r\n  <string>Created</string>\r\n  <string>Modified</string>\r\n  <string>_CheckinComment</string>\r\n  <string>_ModerationStatus</string>\r\n  <string>_ModerationComments</string>\r\n  <string>_UIVersionString</string>\r\n  <string>_vti_ItemHoldRecordStatus</string>\r\n</ArrayOfString>")]
        public StringCollection PreDefineList
        {
            get { return (StringCollection)this["PreDefineList"]; }
            set { this["PreDefineList"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>_ModerationStatus</string>\r\n</ArrayOfString>")]
        public StringCollection EditableList
        {
            get { return (StringCollection)this["EditableList"]; }
            set { this["EditableList"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("/_layouts/LstSetng.aspx")]
        public string DocLibVersionHistSettingsPage
        {
            get { return (string)this["DocLibVersionHistSettingsPage"]; }
            set { this["DocLibVersionHistSettingsPage"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("/_layouts/listsyndication.aspx")]
        public string DocLibRSSSettingsPage
        {
            get { return (string)this["DocLibRSSSettingsPage"]; }
            set { this["DocLibRSSSettingsPage"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Created_x0020_By</string>\r\n  <string>Modified_x0020_By</string>\r\n</ArrayOfString>")]
        public StringCollection BlackList
        {
            get { return (StringCollection)this["BlackList"]; }
            set { this["BlackList"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("RequiredMissing")]
        public string RequiredValueMissing
        {
            get { return (string)this["RequiredValueMissing"]; }
            set { this["RequiredValueMissing"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("/_layouts/approve.aspx")]
        public string DocContentApprovalPage
        {
            get { return (string)this["DocContentApprovalPage"]; }
            set { this["DocContentApprovalPage"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>ID</string>\r\n  <string>LinkFilename</string>\r\n  <string>FileLeafRef</string>\r\n  <string>Title</string>\r\n  <string>LinkTitle</string>\r\n  <string>Created</string>\r\n  <string>Created_x0020_Date</string>\r\n  <string>Modified</string>\r\n  <string>Author</string>\r\n  <string>Editor</string>\r\n  <string>DocIcon</string>\r\n  <string>Version</string>\r\n  <string>FileSizeDisplay</string>\r\n  <string>_CheckinComment</string>\r\n  <string>CheckoutUser</string>\r\n  <string>IsCheckedoutToLocal</string>\r\n  <string>ContentTypeId</string>\r\n  <string>ContentType</string>\r\n  <string>_col_IsRecord</string>\r\n  <string>_vti_ItemHoldRecordStatus</string>\r\n  <string>_dlc_DocId</string>\r\n  <string>_dlc_DocIdUrl</string>\r\n  <string>MailPreviewData</string>\r\n  <string>hrmV2MailPreviewData</string>\r\n  <string>_ComplianceTag</string>\r\n  <string>_IsRecord</string>\r\n  <string>MessageClass</string>\r\n  <string>Url</string>\r\n</ArrayOfString>")]
        public StringCollection FieldsToBeIncluded
        {
            get { return (StringCollection)this["FieldsToBeIncluded"]; }
            set { this["FieldsToBeIncluded"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Computed</string>\r\n</ArrayOfString>")]
        public StringCollection HiddenTypesToBeExcluded
        {
            get { return (StringCollection)this["HiddenTypesToBeExcluded"]; }
            set { this["HiddenTypesToBeExcluded"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>vti_contentversionisdirty</string>\r\n  <string>vti_parserversion</string>\r\n  <string>vti_folderitemcount</string>\r\n  <string>vti_contenttag</string>\r\n  <string>vti_author</string>\r\n  <string>vti_modifiedby</string>\r\n  <string>vti_foldersubfolderitemcount</string>\r\n  <string>vti_cachedcustomprops</string>\r\n  <string>vti_docstoreversion</string>\r\n  <string>vti_metainfoversion</string>\r\n  <string>vti_cachedtitle</string>\r\n  <string>vti_title</string>\r\n</ArrayOfString>")]
        public StringCollection HiddenVtiFieldsToBeIgnored
        {
            get { return (StringCollection)this["HiddenVtiFieldsToBeIgnored"]; }
            set { this["HiddenVtiFieldsToBeIgnored"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Lookup</string>\r\n  <string>TaxonomyFieldType</string>\r\n  <string>TaxonomyFieldTypeMulti</string>\r\n  <string>PersonOrGroup</string>\r\n  <string>WorkflowStatus</string>\r\n</ArrayOfString>")]
        public StringCollection TypesToBeExcluded
        {
            get { return (StringCollection)this["TypesToBeExcluded"]; }
            set { this["TypesToBeExcluded"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Name</string>\r\n  <string>MetaInfo</string>\r\n  <string>Title</string>\r\n  <string>JobTitle</string>\r\n  <string>ContentType</string>\r\n  <string>EMail</string>\r\n  <string>SipAddress</string>\r\n  <string>Department</string>\r\n  <string>ID</string>\r\n</ArrayOfString>")]
        public StringCollection UserInfoFields
        {
            get { return (StringCollection)this["UserInfoFields"]; }
            set { this["UserInfoFields"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>ContentTypeId</string>\r\n  <string>ID</string>\r\n  <string>FileRef</string>\r\n</ArrayOfString>")]
        public StringCollection LookupMandatoryFields
        {
            get { return (StringCollection)this["LookupMandatoryFields"]; }
            set { this["LookupMandatoryFields"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("B09A7990-05EA-4AF9-81EF-EDFAB16C4E31")]
        public string SearchPeopleSourceId
        {
            get { return (string)this["SearchPeopleSourceId"]; }
            set { this["SearchPeopleSourceId"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("8413cd39-2156-4e00-b54d-11efd9abdb89")]
        public string LocalSharepointResultsSearchId
        {
            get { return (string)this["LocalSharepointResultsSearchId"]; }
            set { this["LocalSharepointResultsSearchId"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("d9bfb1a1-9036-4627-83b2-bbd9983ac8a1")]
        public string KeywordsPeopleSearchModelId
        {
            get { return (string)this["KeywordsPeopleSearchModelId"]; }
            set { this["KeywordsPeopleSearchModelId"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>100</string>\r\n  <string>101</string>\r\n  <string>103</string>\r\n  <string>104</string>\r\n  <string>105</string>\r\n  <string>107</string>\r\n  <string>109</string>\r\n  <string>171</string>\r\n  <string>700</string>\r\n  <string>1100</string>\r\n</ArrayOfString>")]
        public StringCollection IncludedLibraryTemplates
        {
            get { return (StringCollection)this["IncludedLibraryTemplates"]; }
            set { this["IncludedLibraryTemplates"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>102</string>\r\n  <string>106</string>\r\n  <string>108</string>\r\n  <string>110</string>\r\n  <string>111</string>\r\n  <string>112</string>\r\n  <string>113</string>\r\n  <string>114</string>\r\n  <string>115</string>\r\n  <string>116</string>\r\n  <string>117</string>\r\n  <string>118</string>\r\n  <string>119</string>\r\n  <string>120</string>\r\n  <string>130</string>\r\n  <string>140</string>\r\n  <string>150</string>\r\n  <string>151</string>\r\n  <string>200</string>\r\n  <string>201</string>\r\n  <string>202</string>\r\n  <string>204</string>\r\n  <string>207</string>\r\n  <string>210</string>\r\n  <string>211</string>\r\n  <string>212</string>\r\n  <string>300</string>\r\n  <string>301</string>\r\n  <string>302</string>\r\n  <string>303</string>\r\n  <string>402</string>\r\n  <string>403</string>\r\n  <string>404</string>\r\n  <string>405</string>\r\n  <string>420</string>\r\n  <string>421</string>\r\n  <string>499</string>\r\n  <string>544</string>\r\n  <string>600</string>\r\n  <string>850</string>\r\n  <string>1200</string>\r\n  <string>1220</string>\r\n  <string>1221</string>\r\n  <string>1230</string>\r\n  <string>2002</string>\r\n  <string>2003</string>\r\n</ArrayOfString>")]
        public StringCollection ExcludedLibraryTemplates
        {
            get { return (StringCollection)this["ExcludedLibraryTemplates"]; }
            set { this["ExcludedLibraryTemplates"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>ID</string>\r\n  <string>LinkFilename</string>\r\n  <string>FileLeafRef</string>\r\n  <string>Title</string>\r\n  <string>LinkTitle</string>\r\n  <string>Created</string>\r\n  <string>Created_x0020_Date</string>\r\n  <string>Modified</string>\r\n  <string>Author</string>\r\n  <string>Editor</string>\r\n  <string>DocIcon</string>\r\n  <string>Version</string>\r\n  <string>ContentTypeId</string>\r\n  <string>ContentType</string>\r\n  <string>Attachments</string>\r\n  <string>_ComplianceTag</string>\r\n  <string>_IsRecord</string>\r\n  <string>Url</string>\r\n</ArrayOfString>")]
        public StringCollection FieldsToBeIncludedInList
        {
            get { return (StringCollection)this["FieldsToBeIncludedInList"]; }
            set { this["FieldsToBeIncludedInList"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Item Child Count</string>\r\n  <string>Folder Child Count</string>\r\n</ArrayOfString>")]
        public StringCollection ItemCounterField
        {
            get { return (StringCollection)this["ItemCounterField"]; }
            set { this["ItemCounterField"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>ContentType</string>\r\n  <string>ContentTypeId</string>\r\n  <string>FSObjType</string>\r\n  <string>DocIcon</string>\r\n  <string>Title</string>\r\n  <string>LinkTitle</string>\r\n  <string>LinkFilename</string>\r\n  <string>FileLeafRef</string>\r\n  <string>FileRef</string>\r\n  <string>ID</string>\r\n  <string>UniqueId</string>\r\n  <string>CheckoutUser</string>\r\n  <string>_UIVersionString</string>\r\n  <string>owshiddenversion</string>\r\n  <string>FileSizeDisplay</string>\r\n  <string>Modified</string>\r\n  <string>Created</string>\r\n  <string>Created_x0020_Date</string>\r\n  <string>Author</string>\r\n  <string>Editor</string>\r\n  <string>_CheckinComment</string>\r\n  <string>Created</string>\r\n  <string>IsCheckedoutToLocal</string>\r\n  <string>_ModerationStatus</string>\r\n  <string>_ModerationComments</string>\r\n  <string>AverageRating</string>\r\n  <string>Rating_x0020__x0028_0_x002d_5_x0029_</string>\r\n  <string>Rating_x0020__x0028_0_x002d_5_x0</string>\r\n</ArrayOfString>")]
        public StringCollection QueryFirstFields
        {
            get { return (StringCollection)this["QueryFirstFields"]; }
            set { this["QueryFirstFields"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>SharedWithUsers</string>\r\n</ArrayOfString>")]
        public StringCollection FieldsToBeExcluded
        {
            get { return (StringCollection)this["FieldsToBeExcluded"]; }
            set { this["FieldsToBeExcluded"] = value; }
        }

        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
    }
}
