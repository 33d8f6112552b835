/*
 * Represents a virtual content type that creates a new Office document of one
 * DocumentTemplateType. It wraps an existing SPContentType and delegates document creation and
 * field definitions to it. The extension and icon come from the template type's extension methods.
 * Through getString it reports itself as virtual and able to create new documents, and it refuses
 * to create list items.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPWOPIContentType : ContentType, IPropertiesBase
    {
        private readonly SPContentType _defaultCT;
        private readonly SPLibrary _library;
        private readonly DocumentTemplateType _newWOIPTemplateID;
        private readonly string _name;
        private readonly bool _isExcelForms;

        public SPWOPIContentType(SPLibrary library, 
            SPContentType defaultCT, 
            DocumentTemplateType newWOIPTemplateID, 
            string name,
            bool isExcelForms )
        {
            _library = library;
            _defaultCT = defaultCT;
            _newWOIPTemplateID = newWOIPTemplateID;
            _name = name;
            _isExcelForms = isExcelForms;
        }

        public string createNewDocument(Folder parent, string name)
        {
            // The wrapped type receives the template type and ExcelForms flag given to the
            // constructor, with an empty string as the third argument.
            return _defaultCT.createNewDocument(parent, name, string.Empty, _newWOIPTemplateID, _isExcelForms);
        }

        public Document createNewItem(Folder parent)
        {
            throw new NotSupportedException();
        }

        public string getDescription()
        {
            return string.Empty;
        }

        public string getDocumentUrl()
        {
            return string.Empty;
        }

        public metadata.FieldDefinition getFieldDefinition(string fieldName)
        {
            return _defaultCT.getFieldDefinition(fieldName);
        }

        public metadata.FieldDefinition[] getFieldsDefinition()
        {
            return _defaultCT.getFieldsDefinition();
        }

        public string getFileExtension()
        {
            return _newWOIPTemplateID.getFileExtension();
        }

        public string getIcon()
        {
            return _newWOIPTemplateID.getIcon();
        }

        /// <summary>
        /// The ID joins a fixed prefix with the enum member name, so a Word template gives
        /// "0x10__Word".
        /// </summary>
        public string getID()
        {
            return "0x10__" + _newWOIPTemplateID;
        }

        public string getName()
        {
            return _name;
        }

        /// <summary>
        /// Only these two property names return "True". Any other name returns null, which isTrue
        /// then passes to Utils.IsTrue.
        /// </summary>
        public string getString(string propertyName)
        {
            switch (propertyName)
            {
                case "com.daltedor.contentlibrary.ContentType.IsVirtualContentType":
                case "com.daltedor.contentlibrary.ContentType.SupportsNewDocument":
                    return Boolean.TrueString;
                    
                default:
                    return null;
            };
        }

        public bool isDefault()
        {
            return false;
        }

        public bool isFolder()
        {
            return false;
        }

        public bool isNewDocument()
        {
            return true;
        }

        public bool isTrue(string propertyName)
        {
            return com.daltedor.utils.Utils.IsTrue(this.getString(propertyName));
        }

        public bool isUnknown()
        {
            return false;
        }
    }
}
