/*
 * Represents one SharePoint content type read from its XML node. The constructor parses the node
 * into a list schema table and builds the type's own field definitions. It resolves and hides
 * those fields, then merges the filtered library fields into a second map. The own-field map backs
 * getFieldsDefinition and getFieldDefinition, and the merged map is exposed separately. The class
 * also creates new documents through the list REST endpoint, applies default field values and
 * answers a fixed set of named properties through getString.
 */
using java.lang;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPContentType : ContentType, IPropertiesBase
    {
        internal const string ID_XML_TAG = "ID";
        internal const string NAME_XML_TAG = "Name";
        internal const string DESCRIPTION_XML_TAG = "Description";

        #region Private Members

        private readonly VFContentLibrary _library;
        /// <summary>
        /// Holds the type's own fields, keyed case-insensitively by name. The merged map below
        /// holds the same definition objects plus the filtered library fields.
        /// </summary>
        private readonly StringClosedDictionary<SPFieldDefinition> _fieldDefsMap;
        private readonly StringClosedDictionary<FieldDefinition> _mergedFieldDefsMap;
        private readonly string _id;
        private readonly string _name;
        private readonly string _documentUrl;
        private readonly bool _isDefault;
        private readonly string _folder;
        private readonly string _description;
        private readonly string _ext;
        /// <summary>
        /// Set when any own field name begins with ObvaroUIHidden, ignoring case. Reported through
        /// getString.
        /// </summary>
        private readonly bool _obvaroUIHidden;
        /// <summary>
        /// Not readonly because setRootFolder sets it after construction.
        /// </summary>
        private bool _isRootFolder;
        
        #endregion

        #region Constructor

        public SPContentType(VFContentLibrary library, XmlNode ctNode, string id, string name, bool isDefault, string description)
        {
            SharePointListSchemaTable listSchemaTable = new SharePointListSchema(ctNode, null).GetSharePointListSchemaTable();

            _library = library;
            _id = id;
            _name = name ?? SPXmlUtils.GetAttributeValue(ctNode, NAME_XML_TAG);
            _description = description ?? SPXmlUtils.GetAttributeValue(ctNode, DESCRIPTION_XML_TAG);
            _documentUrl = SPUtils.GetTemplateDocumentUrl(ctNode, library);
            _isDefault = isDefault;
            _folder = SPUtils.ExtractContentTypeFolder(ctNode);

            SPFieldDefinition[] contentTypeFields = SPUtils.getContentTypeFields(listSchemaTable, _library, this);
            _fieldDefsMap = new StringClosedDictionary<SPFieldDefinition>(StringComparer.OrdinalIgnoreCase, contentTypeFields, f => f.getName());

            // Must run after _fieldDefsMap is built because it walks that map. The hidden flags it
            // sets are already in place when getMergedFields reads the same objects. Merging can
            // then unhide them or make them writable.
            processFields(listSchemaTable, out _obvaroUIHidden);

            _mergedFieldDefsMap = new StringClosedDictionary<FieldDefinition>(
                StringComparer.OrdinalIgnoreCase, getMergedFields(), 
                def => def.getName());

            // The extension is the text after the last dot of the template URL: a URL ending in
            // template.dotx gives dotx. With no URL or no dot, _ext stays null and getIcon uses
            // the library icon.
            if (_documentUrl.NotEmpty()) { int e = _documentUrl.LastIndexOf('.'); if (e >= 0) _ext = _documentUrl.Substring(e + 1); }
        }
        
        #endregion

        #region ContentType Members

        public string createNewDocument(Folder parent, string name)
        {
            return createNewDocument(parent, name, _documentUrl, DocumentTemplateType.Word, false);
        }

        internal string createNewDocument(Folder parent, string name, string documentUrl, DocumentTemplateType templateID, bool isForms)
        {
            SPLibrary lib = _library as SPLibrary;
            // The folder path is relative to the library: the library path and its following slash
            // are cut off. For example, library /Docs and folder /Docs/A/B give A/B, and the
            // library itself gives an empty string. The parent path is assumed to start with the
            // library path.
            string folderPath = (parent != _library) ? parent.getPath().Substring(_library.getPath().Length + 1) : string.Empty;

            UriQueryBuilder endpoint = lib.getEndpoint().addPathSegment("CreateDocumentAndGetEditLink(fileName=@a2,folderPath=@a3,documentTemplateType=@a4,templateUrl=@a5)")
                .addQueryParam("@a2", name, true)
                .addQueryParam("@a3", folderPath, true)
                .addQueryParam("@a4", (int)templateID)
                .addQueryParam("@a5", documentUrl, true);

            string uri = ExtJson.getString(lib.sendJsonPost(endpoint), "CreateDocumentAndGetEditLink");

            string action = UriQueryBuilder.getParamValue(uri, "action");
            // An edit action is rewritten so the link opens the new document: formedit for the
            // ExcelForms template type and editnew otherwise. Any other action is left unchanged.
            if (action == "edit") uri = uri.Replace("action=edit", templateID == DocumentTemplateType.ExcelForms ? "action=formedit" : "action=editnew");
            
            // For forms, the edit link is wrapped twice. It first becomes the XlWorkbookId of a
            // query string titled with the file name. That string then becomes the Fragment of the
            // forms design page address.
            if (isForms)
            {
                string uri2 = new UriQueryBuilder("")
                    .addQueryParam("Action", "Create")
                    .addQueryParam("Host", "OneDrive")
                    .addQueryParam("Title", Path.GetFileName(name))
                    .addQueryParam("XlWorkbookId", uri).ToString();
                uri = new UriQueryBuilder("https://forms.office.com/Pages/DesignPage.aspx")
                    .addQueryParam("Action", "Create")
                    .addQueryParam("Fragment", uri2).ToString();
            }

            return uri;
        }

        internal void applyDefaultValues(Document doc)
        {
            MetadataItemImpl metadata = (MetadataItemImpl) doc.getMetadata();
            // Iterates only the own fields, not the merged ones. The ContentType field and
            // read-only fields are skipped, and every other field is cast to SPFieldDefinition.
            foreach (FieldDefinition field in getFieldsDefinition())
            {
                if (field.getName() == "ContentType" || field.isReadOnly()) continue;
                ((SPFieldDefinition)field).applyDefaultValue(metadata);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Works in two passes. The first records ObvaroUIHidden and resolves each visible field.
        /// The second hides a visible field whose display-name source field exists and is itself
        /// visible. Because the second pass reads flags it is changing, the outcome depends on map
        /// order. For example, if A's source is B and B's source is C, then hiding B first leaves A
        /// visible.
        /// </summary>
        private void processFields(SharePointListSchemaTable tbl, out bool obvaroUIHidden)
        {
            obvaroUIHidden = false;

            foreach (SPFieldDefinition def in _fieldDefsMap.getValues())
            {
                obvaroUIHidden |= def.getName().StartsWithIgnoreCase("ObvaroUIHidden");

                if (def.isHidden()) continue;
                def.resolve();
            }

            foreach (SPFieldDefinition def in _fieldDefsMap.getValues())
            {
                if (def.isHidden() || !def.getDisplayNameSrcField().NotEmpty()) continue;

                // The source is looked up by name in the same case-insensitive map. A null result
                // leaves the field visible.
                SPFieldDefinition srcField = _fieldDefsMap[def.getDisplayNameSrcField()];
                if (srcField != null && !srcField.isHidden()) def.setHidden(true);
            }
        }



        private FieldDefinition[] getMergedFields()
        {
            List<FieldDefinition> ctFields = new List<FieldDefinition>();
            foreach (FieldDefinition field in getFieldsDefinition())
            {
                if (ContentSiteConnection.getMetadataFilterForContentFields().ShouldIncludeField(_library, field))
                    ctFields.Add(field);
            }

            return getLibraryMergedFields(_library, ctFields);
        }

        /// <summary>
        /// Merges library fields into ctFields in place, changing the caller's list. A library
        /// field that passes the library-field filter is appended if absent, found by IndexOf and
        /// therefore by the type's Equals. Otherwise the existing entry is used instead. The chosen
        /// definition is unhidden when the library marks it always visible, and made writable when
        /// its name is in the EditableList setting. A null list starts empty.
        /// </summary>
        internal static FieldDefinition[] getLibraryMergedFields(VFContentLibrary library, List<FieldDefinition> ctFields)
        {
            ctFields = ctFields ?? new List<FieldDefinition>();
            FieldDefinition[] libFields = ((ContentLibrary)library).getFieldsDefinition(false);

            foreach (FieldDefinition field in libFields)
            {
                if (ContentSiteConnection.getMetadataFilterForLibraryFields().ShouldIncludeField(library, field))
                {
                    int index = ctFields.IndexOf(field);
                    FieldDefinition f = field;
                    if (index == -1) { ctFields.Add(field); }
                    else f = ctFields[index];
                    if (library.isAlwaysVisible(f)) ((SPFieldDefinition)f).setHidden(false);
                    if (com.daltedor.contentlibrary.Properties.Settings.Default.EditableList.Contains(f.getName()))
                        ((SPFieldDefinition)f).setReadOnly(false);
                }
            }

            return ctFields.ToArray();
        }

        internal StringClosedDictionary<FieldDefinition> getMergedFieldsMap()
        {
            return _mergedFieldDefsMap;
        }

        #endregion

        #region IPropertiesBase Members

        public string getDocumentUrl() { return _documentUrl; }
        public string getID() { return _id; }
        public string getName() { return _name; }
        public bool isDefault() { return _isDefault; }

        public FieldDefinition[] getFieldsDefinition()
        {
            return _fieldDefsMap.getValues();
        }

        public FieldDefinition getFieldDefinition(string fieldName)
        {
            return _fieldDefsMap[fieldName];
        }

        #endregion

        #region ContentType Members

        public string getCategoryName() { return getName(); }
        public string getDescription() { return _description; }
        /// <summary>
        /// These are prefix checks on the ID: isUnknown and isFolder compare case-sensitively,
        /// while isDocumentLink ignores case.
        /// </summary>
        public bool isUnknown() { return _id.StartsWith("0x010104"); }
        public bool isFolder() { return _id.StartsWith("0x0120"); }
        public bool isDocumentLink() { return _id.StartsWithIgnoreCase("0x01010A"); }

        public bool isNewDocument()
        {
            return !isFolder() && getDocumentUrl().NotEmpty();
        }

        public Document createNewItem(Folder parent)
        {
            // Only custom lists can create items. Any other library raises ArgumentException.
            if (_library is SPCustomList) return new SPCustomListItem((SPLibrary)(SPCustomList)_library, parent, this);
            
            throw new System.ArgumentException("Must be an item library.");
        }

        public string getFileExtension()
        {
            return _ext;
        }

        public string getIcon()
        {
            return _ext ?? _library.getString(SPLibraryProperties.ItemIcon);
        }

        #endregion

        internal void setRootFolder()
        {
            _isRootFolder = true;
        }

        #region IPropertiesBase Members

        /// <summary>
        /// Answers a fixed set of names, each as the text of a bool, and returns null for any other
        /// name, which isTrue then passes to Utils.IsTrue. IsItemContentType needs a non-folder
        /// type in a CustomList. SupportsNewDocument needs a template ending in dotx, in any case,
        /// and a true site property flag on the library.
        /// </summary>
        public string getString(string propertyName)
        {
            switch (propertyName)
            {
                case "ObvaroUIHidden": return _obvaroUIHidden.ToString();
                case "com.daltedor.contentlibrary.ContentType.IsDocumentSet": return SPUtils.IsDocumentSet(getID()).ToString();
                case "com.daltedor.contentlibrary.ContentType.IsDocumentLink": return isDocumentLink().ToString();
                case "com.daltedor.contentlibrary.ContentType.IsRootFolder": return _isRootFolder.ToString();
                case "com.daltedor.contentlibrary.ContentType.IsItemContentType": return (!isFolder() && _library is CustomList).ToString();
                case "com.daltedor.contentlibrary.ContentType.SupportsNewDocument": return (_documentUrl.EndsWithIgnoreCase("dotx") && _library.isTrue("site.PropIsOffice365")).ToString();
                default: return null;
            }
        }

        public bool isTrue(string propertyName)
        {
            return com.daltedor.utils.Utils.IsTrue(getString(propertyName));
        }

        #endregion
    }
}
