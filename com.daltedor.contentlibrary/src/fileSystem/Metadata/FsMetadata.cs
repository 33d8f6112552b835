/*
 * Serves file-system item metadata from a name-to-value dictionary passed in at construction, on
 * top of the shared field handling of BaseVFMetadataItem. The content type id and name are read
 * from that dictionary once, and raw values are looked up by key. When field value objects are
 * built, lookup and person-or-group fields get file-system variants, and every other type goes to
 * the base mapping.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.fileSystem;

namespace com.daltedor.contentlibrary.fileSystem.Metadata
{
    class FsMetadata: BaseVFMetadataItem<FsLibrary> 
    {
        private Field[] _fields; 
        private System.Collections.Hashtable _fieldsMap; 
        private readonly Dictionary<string, object> _fieldValues;

        public FsMetadata(FsLibrary lib, ContentNode node, Dictionary<string, object> fieldValues)
            :base(lib, node) {
            // Must be assigned before the two reads below, which go through getValue and this
            // dictionary; a null dictionary fails on the first of those reads.
            _fieldValues = fieldValues;

            // An absent key gives an empty string, so getSPContentType skips the id lookup and
            // falls back to the name.
            _contentTypeId = getStringValue(ContentTypeIdKey);
            _contentTypeName = getStringValue(ContentTypeKey);
        }

       
        public override void setItemName(string itemNameKey, string newName, bool validate) {
            throw new NotImplementedException();
        }


        public override bool submit() {
            throw new System.NotImplementedException("FsMetadata.submit");
        }

        public override void revert() {
            throw new System.NotImplementedException("FsMetadata.revert");
        }

        public override bool isDirty() {
            return false;
        }

        public override bool isDirty(string key) {
            return false;
        }

        public override bool hasEmptyRequiredFields() {
            throw new System.NotImplementedException("FsMetadata.hasEmptyRequiredFields");
        }

        public override void uploadUnsubmittedValuesFrom(MetadataItem src) {
            throw new System.NotImplementedException("FsMetadata.uploadUnsubmittedValuesFrom");
        }

        public override bool invalidForCheckin() {
            return false;
        }

        /// <summary>
        /// Turns a missing or null value into an empty string rather than null.
        /// </summary>
        internal string getStringValue(string name) {
            object obj = getValue(name);
            return obj == null ? string.Empty : obj.ToString();
        }

        public override object getValue(string name)
        {
            // The lookup uses the dictionary's own key comparer, so case handling depends on how
            // the caller built the dictionary.
            object val; 
            if (_fieldValues.TryGetValue(name, out val)) return val; 
            return null;
        }

        public override void setValue(string fld, object value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// For example, a Lookup definition yields FsLookupValue, while a Number definition falls
        /// through to SPNumberValue from the base mapping.
        /// </summary>
        protected override SPValue CreateValueByDefinition(FieldDefinition definition) {
            if (definition == null) return null; 
            FieldTypeEnum type = definition.getFieldType();
            
            if (type == FieldTypeEnum.Lookup) return new FsLookupValue(definition, this); 
            if (type == FieldTypeEnum.PersonOrGroup) return new FsPersonOrGroupValue(definition,this); 
            return base.CreateValueByDefinition(definition); 
        }


    }
}
