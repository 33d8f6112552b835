using System;
using com.daltedor.utils.validation;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils;


namespace com.daltedor.contentlibrary.metadata
{
    /// <summary>
    /// we defined some static variables that ease searching and and querying
    /// </summary>
    /// <remarks></remarks>
    public static class FieldEnum
    {
        /// <summary>
        /// Stable indexes for well-known fields, mapped to server field names through
        /// IFieldMapper.Map. The values are positional, so never reorder or renumber them; add new
        /// ones at the end.
        /// </summary>
        public const int Title = 0;
        public const int Size = 1;
        public const int Created = 2;
        public const int CreatedBy = 3;
        public const int Version = 4;
        public const int Modified = 5;
        public const int ModifiedBy = 6;
        public const int CheckedOutTo = 7;
        public const int Type = 8;
        public const int ChekinComment = 9;
        public const int ContentType = 10;
        public const int ApproverComment = 11;
        public const int ApporvalStatus = 12;
        public const int Rating = 13;
        public const int Name = 14;
        public const int Keywords = 15;
        public const int DocumentId = 16;
        public const int DocumentIdUrl = 17;
        public const int Attachments = 18;

    }


    /// <summary>
    /// the content type is the bundle of the fields and defines the what fields are used for it
    /// </summary>
    /// <remarks></remarks>
    public interface IContentTypeManager
    {
        /// <summary>
        /// the method checks weather a contenttype exists by id on the current library
        /// </summary>
        /// <param name="contentTypeId">the id of the content type to check</param>
        /// <returns>true in case it exiats false in case it doesnt</returns>
        /// <remarks></remarks>
        Boolean exists(String contentTypeId);

        /// <summary>
        /// the method checks weather a contenttype exists by id on the specified library
        /// </summary>
        /// <param name="contentTypeId">the id of the content type to check</param>
        /// <param name="library">the library to check in</param>
        /// <returns>true in case it exiats false in case it doesnt</returns>
        Boolean exists(String contentTypeId, ContentLibrary library);

        /// <summary>
        /// the method checks weather a contenttype exists by name on the current library
        /// </summary>
        /// <param name="contentTypeName">the name of the content type to check</param>
        /// <returns>true in case it exiats false in case it doesnt</returns>
        Boolean existsByName(String contentTypeName);

        /// <summary>
        /// the method checks weather a field exists by name on the current library
        /// </summary>
        /// <param name="sharepointStaticName">the name of the field to check</param>
        /// <returns>true in case it exiats false in case it doesnt</returns>
        /// <remarks></remarks>
        bool fieldExists(String fieldName);

        /// <summary>
        /// the method checks weather a field exists by name on the current library
        /// </summary>
        /// <param name="sharepointStaticName">the name of the field to check</param>
        /// <param name="library">the library to check in</param>
        /// <returns>true in case it exiats false in case it doesnt</returns>
        bool fieldExists(String fieldName, ContentLibrary library);

        /// <summary>
        /// the method starts the creation of a new content type
        /// </summary>
        /// <param name="id">the id of the content type</param>
        /// <param name="contentTypeName">the content type name</param>
        /// <param name="string">group to keep the contenttype</param>
        /// <param name="description">the description of the content type</param>
        /// <remarks></remarks>
        void start(String id, String contentTypeName, String group, String description);

        /// <summary>
        /// the method adds a single line field to the content type (the content type must be started before starting the addition of the specific single content type)
        /// </summary>
        /// <param name="sharepointStaticName">the name of the ct</param>
        /// <param name="displayName">the display name of the field</param>
        /// <param name="hidden">the hidden flag of the field</param>
        /// <param name="required">the required flag of the field</param>
        /// <remarks></remarks>
        void addSingleLineField(String staticName, String displayName, Boolean hidden, Boolean required);

        /// <summary>
        /// the method adds a multiline field to the ct (the content type must be started before starting the addition of the specific multiline field)
        /// </summary>
        /// <param name="sharepointStaticName">the name of the ct</param>
        /// <param name="displayName">the display name of the field</param>
        /// <param name="isUnlimited">boolean which tells if the multiline is unlimited</param>
        /// <param name="hidden">the hidden flag of the field</param>
        /// <param name="required">the required flag of the field</param>
        /// <remarks></remarks>
        void addMultiLineField(String staticName, String displayName, Boolean isUnlimited, Boolean hidden,
                  Boolean required);

        /// <summary>
        /// the method adds a datetime field to the ct (the content type must be started before starting the addition of the specific datetime field)
        /// </summary>
        /// <param name="sharepointStaticName">the name of the ct</param>
        /// <param name="displayName">the display name of the field</param>
        /// <param name="hidden">the hidden flag of the field</param>
        /// <param name="required">the required flag of the field</param>
        /// <remarks></remarks>
        void addDateTimeField(string staticName, string displayName, bool hidden, bool required);

        /// <summary>
        /// the method creates the new content tye
        /// </summary>
        /// <remarks></remarks>
        void create();

        /// <summary>
        /// the method adds the content type to a library (document Library/Task list/calendar/etc...)
        /// </summary>
        /// <param name="contentTypeId">the id of the content type</param>
        /// <param name="library">the library which the content type will be associated with</param>
        /// <param name="viewFields">the view fields of the content type</param>
        /// <param name="viewName">the view name for the content type (the name of the specific describtion)</param>
        /// <remarks></remarks>
        void addContentType(String contentTypeId, ContentLibrary library, String[] viewFields, String viewName);
    }


    /// <remarks></remarks>
    public interface ICustomTerm : ITerm, IComparable
    {
        /// <summary>
        /// Children come back in the order given by getOrder, the sort key of each custom term
        /// among its siblings.
        /// </summary>
        ICustomTerm[] getChildren();
        ICustomTerm getParent();
        int getOrder();
    }

    /// <remarks></remarks>
    public interface ICustomTermSet : ITermSet
    {
        /// <summary>
        /// Root of the custom term tree; walk it through getChildren.
        /// </summary>
        ICustomTerm getRootTerm();
    }

    /// <summary>
    /// a single term of a term set
    /// </summary>
    /// <remarks></remarks>
    public interface ITerm : IComparable
    {
        /// <summary>
        /// getLabel is the display text and getTermId the stable key; labels can repeat, which is
        /// why getTermsByLabel returns several terms.
        /// </summary>
        String getLabel();
        String getTermId();
        String getPath();
        String getPlace();
        String getDescription();
        String[] getSynonyms();
        /// <summary>
        /// Terms that return false may be shown but should not be assigned as values.
        /// </summary>
        Boolean isAvailableForTagging();
    }

    /// <summary>
    /// a named set of terms
    /// </summary>
    /// <remarks></remarks>
    public interface ITermSet
    {
        String getName();
        ITerm getTerm(String termId);
        /// <summary>
        /// limit caps how many matches come back; options chooses exact or prefix match on the
        /// label.
        /// </summary>
        ITerm[] getTermsByLabel(String termLabel, MatchOptions options, int limit);
    }

    /// <summary>
    /// a provider of terms for tagging
    /// </summary>
    /// <remarks></remarks>
    public interface ITermsProvider
    {
        /// <summary>
        /// fromServer forces a round trip instead of using cached terms; matchOptions is an int
        /// here, unlike the MatchOptions enum.
        /// </summary>
        ITerm[] getTerms(String startString, int matchOptions, Boolean fromServer);
        /// <summary>
        /// Maps stored term ids back to term objects, for example when reading existing field
        /// values.
        /// </summary>
        ITerm[] resolveTermIDs(String[] ids);
        Boolean isMulti();
        /// <summary>
        /// Must be called before the term lookups above.
        /// </summary>
        void init();
    }

    /// <summary>
    /// Turns a FieldEnum index into the server-side field name.
    /// </summary>
    interface IFieldMapper
    {
        String Map(int field);
    }


    /// <summary>
    /// the metadata field value abstract interface
    /// </summary>
    /// <remarks></remarks>
    public interface FieldValue
    {
        /// <summary>
        /// the method checks if the value has a value
        /// </summary>
        /// <returns>true in case the method has a value</returns>
        /// <remarks></remarks>
        Boolean hasValue();

        /// <summary>
        /// the method checks is the value was changed
        /// </summary>
        /// <returns>true in case the value was changed</returns>
        /// <remarks></remarks>
        Boolean isDirty();

        /// <summary>
        /// the method resolves the value (in case the fieldmay be required)
        /// </summary>
        /// <remarks></remarks>
        void resolve();

        /// <summary>
        /// the method gets the type definition of the field
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        FieldDefinition getDefinition();

        /// <summary>
        /// the method compares the value of the field by a sharepoint comparing function
        /// </summary>
        /// <param name="value">the value to compare</param>
        /// <returns>1 in case value is bigger, 0 if equals, -1 if smaller</returns>
        /// <remarks></remarks>
        int compareTo(object value);

        /// <summary>
        /// the method gets the comparable values of the field
        /// </summary>
        /// <returns>an array of objects that the field can be compared by</returns>
        /// <remarks></remarks>
        object[] getComparableValues();
    }

    /// <summary>
    /// the metadata attachment interface for wrapping attachments
    /// </summary>
    /// <remarks></remarks>
    public interface AttachmentsListValue : FieldValue
    {
        /// <summary>
        /// the method returns the attachment list of a specific attachement field
        /// </summary>
        /// <param name="refresh">the refresh flag</param>
        /// <param name="monitor">the progress monitor</param>
        /// <returns>an array of strings of all the attachments</returns>
        /// <remarks></remarks>
        String[] getAttachmentsList(Boolean refresh, ContentTaskProgress monitor);
        
        /// <summary>
        /// the method adds an attachment to the the attachment list
        /// </summary>
        /// <param name="name">the name of the attacment to add</param>
        /// <param name="content">the content of the attachment to add</param>
        /// <remarks></remarks>
        void addAttachment(String name, ContentInputStream content);
        
        /// <summary>
        /// the delete attachment method deletes a specified attachement from the attachemnt list
        /// </summary>
        /// <param name="url">the url to delete (identifyier for deletion)</param>
        /// <remarks></remarks>
        void deleteAttachment(String url);
    }

    /// <summary>
    /// the chiocefielddefinition interface
    /// </summary>
    /// <remarks></remarks>
    public interface ChoiceFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// the method returns the defalut choice of the choice field
        /// </summary>
        /// <returns>a string that represents the default choice for a choice field</returns>
        /// <remarks></remarks>
        String getDefaultChoice();
        
        /// <summary>
        /// the method returns all the choices of a choice field
        /// </summary>
        /// <param name="allowNone">if the choiuce field is multi can put none</param>
        /// <returns>an array of object which identify the choices for the field</returns>
        /// <remarks></remarks>
        Object[] getChoices(Boolean allowNone);

        /// <summary>
        /// the method gets  the fill in choice ability of the field (dropdown has it while radio doesnt)
        /// </summary>
        /// <returns>the fillinchoice flag</returns>
        /// <remarks></remarks>
        Boolean getFillInChoice();
        
        /// <summary>
        /// the method the format of the choice field (drop down or radio)
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        ChoiceFormat getFormat();
    }

    /// <summary>
    /// the choicefield interface
    /// </summary>
    /// <remarks></remarks>
    public interface ChoiceValue : FieldValue
    {
        /// <summary>
        /// the method gets the value of the choice
        /// </summary>
        /// <returns>value of the choice field</returns>
        /// <remarks></remarks>
        Object[] getValue();
        
        /// <summary>
        /// the method sets the value of a choice field
        /// </summary>
        /// <param name="val">the object value to set the field</param>
        /// <remarks></remarks>
        void setValue(Object[] val);
        
        /// <summary>
        /// the method sets the choice value by indexes
        /// </summary>
        /// <param name="idx">the indexes to set the values to</param>
        /// <remarks></remarks>
        void setValueByIndex(int[] idx);
    }

    /// <summary>
    /// the currency field definition interface
    /// </summary>
    /// <remarks></remarks>
    public interface CurrencyFieldDefinition : NumberFieldDefinition, FieldDefinition
    {
        /// <summary>
        /// Locale id that selects the currency symbol and format.
        /// </summary>
        int getLCID();
    }

    /// <summary>
    /// the interface for a custom taxonomy field
    /// </summary>
    /// <remarks></remarks>
    public interface CustomTaxonomyValue : TaxonomyValue, FieldValue
    {
        /// <summary>
        /// The same value as getValue, typed as custom terms so the hierarchy can be walked.
        /// </summary>
        ICustomTerm[] getCustomValue();
    }

    /// <summary>
    /// the interface for a datetimefield definition
    /// </summary>
    /// <remarks></remarks>
    public interface DateTimeFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// When true, only the date part is significant and the time should be ignored.
        /// </summary>
        Boolean isDateOnly();

        Boolean isWellKnownPastEvent();
    }

    /// <summary>
    /// the interface for a datetiem value
    /// </summary>
    /// <remarks></remarks>
    public interface DateTimeValue : FieldValue
    {
        /// <summary>
        /// Typed as object, so an unset value has to be checked for; use clearValue to empty the
        /// field.
        /// </summary>
        object getValue();
        void setValue(object val);

        void clearValue();
    }

	/**
	 * A document's field. A field is composed from a {@link FieldDefinition} that describes the field
     * and a {@link FieldValue} that carries the value of the field.
	 */
	public interface Field
	{
        /// <summary>
        /// the method gets the field defintion (field description without the value)
        /// </summary>
        /// <returns>fielddefinition</returns>
        /// <remarks></remarks>
        FieldDefinition getDefinition();

        /// <summary>
        /// the method gets the definition of the field
        /// </summary>
        /// <returns></returns>
        /// <remarks>deprecated spell error.</remarks>
        [Obsolete("Method is deprecated. Use getDefinition instead.", true)]
        FieldDefinition getDefintion();

        /// <summary>
        /// the method gets the value of the field
        /// </summary>
        /// <returns>the field value</returns>
        /// <remarks></remarks>
        FieldValue getValue();
	}

    /// <summary>
    /// Kinds of field that can be added to a new content type, matching the add methods of
    /// IContentTypeManager.
    /// </summary>
    public enum FieldType
    {
        Text,
        Note,
        DateTime,
        Calculated
    }

    /// <summary>
    /// the field definition interface for all the fields definitions
    /// </summary>
    /// <remarks></remarks>
    public interface FieldDefinition
    {
        // Cannot change the next two method since custom fields use it in their code.

        /// <summary>
        /// the method gets the display name of the field. Rather use the getFieldNameFactory().getDisplayName().
        /// @deprecated (there is also a static method getDisplayName(FieldDefinition the_field) in your FieldNameFactory).
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String getName();

        /// <summary>
        /// the method gets the internal name of the field. Rather use the getFieldNameFactory().getInternalName().
        /// @deprecated (there is also a static method getInternalName(FieldDefinition the_field) in your FieldNameFactory).
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String getInternalName();
        /// <summary>
        /// The id stays the same when a field is renamed; display and internal names may differ
        /// from one another.
        /// </summary>
        String getID();
        String getDisplayName();

        /// <summary>
        /// Read-only and editable are separate flags, so check both before offering to edit.
        /// </summary>
        Boolean isReadOnly();

        Boolean isEditable();

        Boolean isRequired();

        Boolean isHidden();
        /// <summary>
        /// Default sort direction when sorting by this field.
        /// </summary>
        Boolean isAscending();

        object getDefaultValue();
        FieldTypeEnum getFieldType();
        String getCategoryName();
        IValidator getValidator();
        String getDescription();
        /// <summary>
        /// Matches fieldName against the field's names, so the caller need not know which naming
        /// form it holds.
        /// </summary>
        Boolean hasName(String fieldName);
        String getAuthoringInfo();
        void resolve();
        /// <summary>
        /// Per-form visibility flags; a field can be hidden in one form and shown in another.
        /// </summary>
        bool showInDisplayForm();
        bool showInEditForm();
        bool showInNewForm();
        bool showInViewForms();
        bool isFilterable();
        bool isSortable();
    }

    /// <summary>
    /// the file field value
    /// </summary>
    /// <remarks></remarks>
    public interface FileValue : StringValue, FieldValue
    {
        /// <summary>
        /// File extension of the value, returned by its own getter.
        /// </summary>
        String getExtension();
    }


    /// <summary>
    /// the specific interface for the SPLookUpvalue
    /// </summary>
    /// <remarks></remarks>
    public interface LookupFieldDefinition : ChoiceFieldDefinition, FieldDefinition
    {
        /// <summary>
        /// The library and field the lookup values are read from.
        /// </summary>
        ContentLibrary getLibraryForLookup();
        String getFieldForLookup();
        /// <summary>
        /// Definition of the target field, used to interpret the looked-up values.
        /// </summary>
        FieldDefinition getValuesDefinition();
        FieldTypeEnum getValuesType();

        /// <summary>
        /// the method gets the fieldref
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String getFieldRef();
    }


    /// <summary>
    /// How a label is matched in ITermSet.getTermsByLabel: whole label or prefix.
    /// </summary>
    public enum MatchOptions
    {
        ExactMatch,
        StartsWith
    }

    /// <summary>
    /// the approval (moderation) field value
    /// </summary>
    /// <remarks></remarks>
    public interface ModerationValue : FieldValue
    {
        /// <summary>
        /// Approver's comment that goes with the moderation status.
        /// </summary>
        String getComments();
        ApprovalStatus getModerationStatus();
    }

    /// <summary>
    /// multiline field definition
    /// </summary>
    /// <remarks></remarks>
    public interface MultiLineFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// Number of lines shown in the edit control, not a cap on the content.
        /// </summary>
        int getNumLines();
        Boolean isRichText();
        Boolean isEnhancedRichText();
        /// <summary>
        /// In append mode, a new value is added to the history instead of replacing the old text.
        /// </summary>
        Boolean isAppendMode();
        Boolean unlimitedLineLength();
    }

    /// <summary>
    /// number field definition
    /// </summary>
    /// <remarks></remarks>
    public interface NumberFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// getMin and getMax mean something only when the matching isMinSet or isMaxSet is true.
        /// </summary>
        Boolean isMinSet();
        Boolean isMaxSet();
        double getMin();
        double getMax();

        /// <summary>
        /// When true, the stored value is shown as a percentage.
        /// </summary>
        Boolean getShowPercentage();
        int getDecimalPlaces();
    }
    /// <summary>
    /// number field
    /// </summary>
    /// <remarks></remarks>
    public interface NumberValue : FieldValue
    {
        /// <summary>
        /// A double cannot hold "empty", so use clearValue to unset and hasValue to test.
        /// </summary>
        double getValue();
        void setValue(double val);

        void clearValue();
    }

    /// <summary>
    /// isMulti allows several principals; isPersonOnly excludes groups.
    /// </summary>
    public interface PersonOrGroupFieldDefinition : FieldDefinition
    {
        Boolean isMulti();
        Boolean isPersonOnly();
    }
    /// <summary>
    /// A people-or-group field value; getPrincipals is what was selected, getAllPrincipals also
    /// expands the groups.
    /// </summary>
    public interface PersonOrGroupValue : FieldValue
    {
        /// <summary>
        /// the method gets the principals (users and groups)
        /// </summary>
        /// <returns>all the users and groups that are selected</returns>
        /// <remarks></remarks>
        UserInfo[] getPrincipals();

        /// <summary>
        /// Principals usernames
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String[] getUserNames();

        /// <summary>
        /// the method searches for users and groups according by a string
        /// </summary>
        /// <param name="name">the string to search for (prefix)</param>
        /// <returns>all the users and groups that match the name</returns>
        /// <remarks></remarks>
        UserInfo[] search(String name);

        /// <summary>
        /// the method sets the value of the people item by specified users and groups
        /// </summary>
        /// <param name="users">the users members to search for</param>
        /// <remarks></remarks>
        void setValue(UserInfo[] users);

        /// <summary>
        /// the method gets the all the users from the groups
        /// </summary>
        /// <returns>the users from the group</returns>
        /// <remarks></remarks>
        UserInfo[] getAllPrincipals();
    }

    /**
    * Single line field with associated max length (as defined by content library).
    */
    public interface SingleLineFieldDefinition : FieldDefinition
    {

        /// <summary>
        /// Maximum number of characters the library accepts for this field.
        /// </summary>
        int getMaxLength();
    }

    /**
     * Basic implementation of one-line text-based fields.
     */
    public interface StringValue : FieldValue
    {
        string getValue();
        void setValue(String val);
    }

    /// <summary>
    /// taxonomy field defintion
    /// </summary>
    /// <remarks></remarks>
    public interface TaxonomyFieldDefinition : ITermsProvider, FieldDefinition
    {
        /// <summary>
        /// Custom fields draw their values from ICustomTermSet trees instead of the server term
        /// store.
        /// </summary>
        Boolean isCustom();
        ITermSet getTermSet();
        String getTermSetKey();
        /// <summary>
        /// When true, terms are displayed with their full path instead of just the label.
        /// </summary>
        Boolean isPathRendered();

        /// <summary>
        /// the method adds terms to a taxonomy file
        /// </summary>
        /// <param name="_string">the terms ids to add</param>
        /// <returns></returns>
        /// <remarks></remarks>
        ITerm[] addTerms(String parentId, String label);

        /// <summary>
        /// the method checks is the field is open
        /// </summary>
        /// <returns>true if the field is open</returns>
        /// <remarks></remarks>
        Boolean isOpen();

        /// <summary>
        /// the method refreshes the field
        /// </summary>
        /// <remarks></remarks>
        void refresh();

        /// <summary>
        /// the method gets the term suggestion flag
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        Boolean useTermSuggestion();
    }

    /// <summary>
    /// the wrapping interface for the taxonomy value
    /// </summary>
    /// <remarks></remarks>
    public interface TaxonomyValue : FieldValue
    {
        ITerm[] getValue();
        void setValue(ITerm[] val);
    }

    /// <summary>
    /// the URL field definioion
    /// </summary>
    /// <remarks></remarks>
    public interface URLFieldDefinition : FieldDefinition
    {

        /// <summary>
        /// the method gets the format type of the url field
        /// </summary>
        /// <returns>image format or hyper link format</returns>
        /// <remarks></remarks>
        URLFormat getFormat();

    }

    /// <summary>
    /// the url value interface for all the url value using classes
    /// </summary>
    /// <remarks></remarks>
    public interface URLValue : StringValue, FieldValue
    {
        String getUrl();
        String getDescription();
    }
}
