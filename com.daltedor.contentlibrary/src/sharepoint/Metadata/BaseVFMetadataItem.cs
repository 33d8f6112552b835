/*
 * Shared metadata-item logic for a library type: it resolves the item's content type, builds its
 * field value objects, and looks up single fields. Subclasses supply raw value storage through
 * getValue and setValue and fill in the content type id and name. getFields builds the full field
 * set lazily into a case-insensitive dictionary. Single-field lookups use that dictionary only
 * once it exists and otherwise create a fresh value object from the library's or content type's
 * definitions. Every value object comes from CreateValueByDefinition, which subclasses may
 * override.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    abstract class BaseVFMetadataItem<LibraryType>: VFMetadataItem
        where LibraryType : VFContentLibrary
    {
        public const string ContentTypeKey = "ContentType";
        public const string ContentTypeIdKey = "ContentTypeId";
        protected readonly LibraryType _library;
        protected readonly ContentNode _contentNode;
 
        /// <summary>
        /// Either may be null or empty; getSPContentType tries the id first and the name second.
        /// </summary>
        protected string _contentTypeName;
        protected string _contentTypeId;
 
        /// <summary>
        /// Null until getFields runs, and set back to null by setContentType so the next getFields
        /// rebuilds it. Keys compare ignoring case.
        /// </summary>
        protected StringClosedDictionary<SPValue> _fieldDict;

        public abstract void setValue(string fld, object val);
        public abstract object getValue(string fld);
        public abstract void setItemName(string itemNameKey, string newName, bool validate);
        public abstract bool submit();
        public abstract void revert();
        public abstract bool isDirty();
        public abstract bool isDirty(string key);
        public abstract bool hasEmptyRequiredFields();
        public abstract void uploadUnsubmittedValuesFrom(MetadataItem src);
        public abstract bool invalidForCheckin();

        public BaseVFMetadataItem(LibraryType library, ContentNode node) 
        {
            this._library = library;
            this._contentNode = node;           
        }

        public ContentLibrary getLibrary() 
        {
            return _library;
        }

        public ContentNode getContentNode() 
        {
            return _contentNode;
        }

        /// <summary>
        /// Looks up by id when one is set, then by name if that found nothing. The result is cast,
        /// so a content type of another kind throws InvalidCastException, while null passes through
        /// as null.
        /// </summary>
        public SPContentType getSPContentType() 
        {
            ContentType ct = null;
            if (_contentTypeId.NotEmpty())
                ct = _library.getContentTypeById(_contentTypeId);
            if (ct == null)
                ct = _library.getContentType(_contentTypeName);
            return (SPContentType) ct;
        }

        public ContentType getContentType()
        {
            return getSPContentType();
        }

        /// <summary>
        /// A missing name is filled from the resolved content type and kept, so later calls skip
        /// the lookup.
        /// </summary>
        public string getContentTypeName() 
        {
            string name = _contentTypeName;
            if (string.IsNullOrEmpty(name) && getContentType() != null)
                name = _contentTypeName = getContentType().getName();
            return name;
        }

        public Field[] getFields() 
        {            
            if (_fieldDict == null) InitFields();
            return Coll.getValues(_fieldDict);         
        }        

        /// <summary>
        /// Clears the id so the next lookup goes by the new name, and drops the field dictionary
        /// because its fields belonged to the old content type.
        /// </summary>
        protected void setContentType(string contentTypeName) 
        {
            _contentTypeId = null;
            _contentTypeName = contentTypeName;
            _fieldDict = null;
        }

        /// <summary>
        /// Uses the content type's merged field map when one resolves, and otherwise the
        /// library-wide merged fields. Each definition becomes a value object keyed by its
        /// definition name.
        /// </summary>
        private void InitFields() {
            FieldDefinition[] fds = getSPContentType() != null
                                        ? Coll.getValues(getSPContentType().getMergedFieldsMap())
                                        : SPContentType.getLibraryMergedFields(_library, null);

            SPValue[] fields = Coll.ConvertAll<FieldDefinition, SPValue>(fds, delegate(FieldDefinition fd) { return CreateValueByDefinition(fd); });
            _fieldDict = new StringClosedDictionary<SPValue>(StringComparer.OrdinalIgnoreCase, fields, delegate(SPValue f) { return f.getDefinition().getName(); });

        }

       
        #region new methods for sqlmetadataview


        public Field getField(string fieldName) 
        {
            return getField(fieldName, false);
        }
        public Field getField(string fieldName, bool queryAllContentTypes)
        {
            return getSPValue(fieldName, queryAllContentTypes);            
        }

        public FieldValue getFieldValue(FieldDefinition fieldDefinition) 
        {
            return getFieldValue(fieldDefinition.getName(), false);
        }

        public FieldValue getFieldValue(string fieldName) 
        {
            return getFieldValue(fieldName, false);
        }       

        public FieldValue getFieldValue(string fieldName, bool queryAllContentTypes)
        {            
            return getSPValue(fieldName, queryAllContentTypes);            
        }

        /// <summary>
        /// Once the dictionary is built, a non-null hit is returned at once, and a null result is
        /// returned as is unless all content types are to be searched. Otherwise the definition
        /// comes from the library. When not searching all content types, it is narrowed to the
        /// item's content type, or, with no content type, kept only if the library field filter
        /// includes it. The value made here is not stored in the dictionary, so repeated calls
        /// build new objects.
        /// </summary>
        private SPValue getSPValue(string fieldName, bool queryAllContentTypes) {
            if (_fieldDict != null) {
                SPValue val = _fieldDict[fieldName];
                if (val != null || !queryAllContentTypes) return val;
            }

            //if library doesn't yet exist, field value from content type will be null
            //we use lib def for creating new value in order to avoid NRE in calling methods
            FieldDefinition fd = _library.getFieldDefinition(fieldName, false);

            if (fd != null && !queryAllContentTypes) {
                SPContentType ct = getSPContentType();
                if (ct != null) {
                    // The content type's own version of the field replaces the library-wide
                    // definition.
                    fd = ct.getMergedFieldsMap()[fieldName];
                } else if (!ContentSiteConnection.getMetadataFilterForLibraryFields().ShouldIncludeField(_library, fd)) {
                    fd = null;
                }
            }

            return fd != null ? CreateValueByDefinition(fd) : null;
        }

        /// <summary>
        /// Chooses the value class by field type. Number, currency and both rating types share
        /// SPNumberValue, and the text and choice types pass through handleContentType. A taxonomy
        /// definition chooses by isCustom, and the person field named _ComplianceTagUserId gets its
        /// own class. A type not listed gives null.
        /// </summary>
        protected virtual SPValue CreateValueByDefinition(FieldDefinition definition) {
            if (definition == null) return null;
            FieldTypeEnum type = definition.getFieldType();
            
            if (FieldTypeEnum.SingleString == type) return handleContentType(definition, new SPStringValue(definition, this));
            if (FieldTypeEnum.Computed == type) return handleContentType(definition, new SPStringValue(definition, this)); 
            if (FieldTypeEnum.Choice == type) return handleContentType(definition, new SPChoiceValue(definition, this)); 
            if (FieldTypeEnum.MultipleChoice == type) return handleContentType(definition, new SPChoiceValue(definition, this)); 
            if (FieldTypeEnum.WorkflowStatus == type) return handleContentType(definition, new SPChoiceValue(definition, this)); 
            if (FieldTypeEnum.Number == type) return new SPNumberValue(definition, this); 
            if (FieldTypeEnum.Currency == type) return new SPNumberValue(definition, this); 
            if (FieldTypeEnum.MulitLineString == type) return new SPMultiLineStringValue(definition,this); 
            if (FieldTypeEnum.YesNo == type) return new SPBooleanValue(definition, this); 
            if (FieldTypeEnum.DateAndTime == type) return new SPDateTimeValue(definition, this); 
            if (FieldTypeEnum.Lookup == type) return new SPLookupValue(definition, this); 
            if (FieldTypeEnum.TaxonomyFieldType == type) {
                // Here the definition must be a TaxonomyFieldDefinition, or the cast throws.
                if (((TaxonomyFieldDefinition)definition).isCustom()) return new SPCustomTaxonomyValue(definition, this);
                else return new SPTaxonomyValue(definition, this);
            }
            if (FieldTypeEnum.HyperlinkOrPicture == type) return new SPHyperlinkOrPictureValue(definition, this); 
            if (FieldTypeEnum.File == type) return new SPFileNameValue(definition, this); 
            if (FieldTypeEnum.PersonOrGroup == type) return definition.hasName("_ComplianceTagUserId") ? (SPValue) new SPComplianceUserValue(definition, this) : new SPPersonOrGroupValue(definition, this); 
            if (FieldTypeEnum.ModerationStatus == type) return new SPModerationValue(definition, this); 
            if (FieldTypeEnum.AllDayEvent == type) return new SPAllDayEventValue(definition, this); 
            if (FieldTypeEnum.CrossProjectLink == type) return new SPWorkspaceLinkValue(definition, this); 
            if (FieldTypeEnum.Recurrence == type) return new SPRecurrenceDataValue(definition, this); 
            if (FieldTypeEnum.Rating == type) return new SPNumberValue(definition, this); 
            if (FieldTypeEnum.RatingsNumber == type) return new SPNumberValue(definition, this); 
            if (FieldTypeEnum.Attachments == type) return new SPAttachmentsListValue(definition, this);
            if (FieldTypeEnum.UnKnown == type) return new SPStringValue(definition, this);
            return null;
        }

        /// <summary>
        /// Only the field named ContentType is swapped for SPContentValue. Its definition is
        /// changed in place to carry the content-type category, so every holder of that definition
        /// sees the new category.
        /// </summary>
        protected virtual SPValue handleContentType(FieldDefinition definition, SPValue value) {
            if (definition.hasName(ContentTypeKey)) {
                value = new SPContentValue(definition, this);
                ((SPFieldDefinition) definition).setCategoryName(DisplayStrings.ContentType);
            }
            return value;
        }

        #endregion
    }
}
