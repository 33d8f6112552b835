using System;
using System.Collections.Generic;
using System.Xml;

using com.daltedor.utils;
using com.daltedor.utils.validation;

using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.settings;

using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.utils;
using com.daltedor.social;

using com.daltedor.sharepoint.services;


namespace com.daltedor.contentlibrary.sharepoint 
{
    /// <summary>
    /// builds the parts of a list items request for a library folder
    /// </summary>
    /// <remarks></remarks>
    public interface IRequestBuilder {
        /// <summary>
        /// Request parts are produced separately so that a provider can build the server call in
        /// its own format.
        /// </summary>
        SPLibrary Library { get; }
        Folder Folder { get; }
        XmlNode GetQuery();
        /// <summary>
        /// forStreamRender selects the field set for a streamed rendering request instead of a
        /// plain item query.
        /// </summary>
        XmlNode[] GetFieldsNodes(bool forStreamRender);
        XmlNode GetQueryOptions();
        /// <summary>
        /// Upper bound on the rows returned in one request.
        /// </summary>
        int RowLimit { get; }
    }

    /// <summary>
    /// this enum defines all the permission mask we ned for diffrent purposes of a library
    /// </summary>
    /// <remarks></remarks>
    [Flags]
    public enum SPBasePermissions : ulong {
        /// <summary>
        /// Bit values of the server's permission mask. A user's rights are a combined value, so
        /// test bits with &amp; instead of ==. FullMask has every bit but the top one set.
        /// </summary>
        FullMask = 0x7fffffffffffffff,
        AddAndCustomizePages = 0x40000,
        AddDelPrivateWebParts = 0x10000000,
        AddListItems = 2,
        ApplyStyleSheets = 0x100000,
        ApplyThemeAndBorder = 0x80000,
        ApproveItems = 0x10,
        BrowseDirectories = 0x4000000,
        BrowseUserInfo = 0x8000000,
        CancelCheckout = 0x100,
        CreateAlerts = 0x8000000000,
        CreateGroups = 0x1000000,
        CreateSSCSite = 0x400000,
        DeleteListItems = 8,
        DeleteVersions = 0x80,
        EditListItems = 4,
        EditMyUserInfo = 0x10000000000,
        EmptyMask = 0,
        EnumeratePermissions = 0x4000000000000000,
        ManageAlerts = 0x4000000000,
        ManagePermissions = 0x2000000,
        ManageLists = 0x800,
        ManagePersonalViews = 0x200,
        ManageSubwebs = 0x800000,
        ManageWeb = 0x40000000,
        Open = 0x10000,
        OpenItems = 0x20,
        UpdatePersonalWebParts = 0x20000000,
        UseClientIntegration = 0x1000000000,
        UseRemoteAPIs = 0x2000000000,
        ViewFormPages = 0x1000,
        ViewListItems = 1,
        ViewPages = 0x20000,
        ViewUsageData = 0x200000,
        ViewVersions = 0x40
    } 

    /// <summary>
    /// this enum defines the user info type for and ins/userinfo object
    /// </summary>
    /// <remarks></remarks>
    [Flags()] 
    public enum SPUserInfoType
    {
        /// <summary>
        /// Flags combine with |; None is 0x1 and not zero, so a test for "none" must check that bit
        /// rather than compare with 0.
        /// </summary>
        None = 0x1,
        Person = 0x2,
        DistributionList = 0x4,
        SecurityGroup = 0x8,
        SharePointGroup = 0x10,
        All = 0x20,
        DomainGroup = 0x40
    }

    /// <summary>
    /// the enum definer the view scopte for a view in a library
    /// </summary>
    /// <remarks></remarks>
    public enum SPLibraryViewScope
    {
        /// <summary>
        /// Recursion scope of a view; NotSpecified means no scope was given.
        /// </summary>
        NotSpecified = -1,
        Default = 0x0,
        Recursive = 0x1,
        RecursiveAll = 0x2,
        FilesOnly = 0x3,
    }
    /// <summary>
    /// this enum represents the workflow state of a regular SP workflow (not a 2010 workflow)
    /// </summary>
    /// <remarks></remarks>
    internal enum SPWorkFlowStates {
        /// <summary>
        /// Zero is Starting, so a default 0 reads as a running workflow; "no workflow" is
        /// NotRunning, -1.
        /// </summary>
        NotRunning = -1,
        Starting = 0,
        FailedOnStart = 1,
        InProgress = 2,
        ErrorOccurred = 3,
        Canceled = 4,
        Completed = 5
    }

    /// <summary>
    /// Library contract used by the SharePoint implementation: views, content types, field
    /// definitions and the list schema.
    /// </summary>
    public interface VFContentLibrary : ContentLibrary, Folder, ContentNode, com.daltedor.utils.IPropertiesBase {
        /// <summary>
        /// the method gets the list of the views of the library
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        SharepointViewDescription[] getViewDescriptions();

        /// <summary>
        /// the method gets the changes of a specific view of a library container to a target folder (the folder may be presented by the view the or not)
        /// </summary>
        /// <param name="owner">the owner view</param>
        /// <param name="folder">the folder to look in</param>
        /// <param name="token">the token id (first time empty)</param>
        /// <param name="refresh">the refresh flag</param>
        /// <returns></returns>
        /// <remarks></remarks>
        ContentChanges getChangesForView(SPLibraryView owner, Folder folder, String token, ChangeRefreshType refresh);

        /// <summary>
        /// the method gets a content type from the library by a content type name
        /// </summary>
        /// <param name="contentTypeName"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        ContentType getContentType(String contentTypeName);

        /// <summary>
        /// the method gets a conten type by specific library content type id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        ContentType getContentTypeById(String id);
        /// <summary>
        /// Fields can be found by id, by name, or through getNIFieldDefinition.
        /// </summary>
        FieldDefinition getFieldDefinitionById(string fieldId);
        FieldDefinition getFieldDefinition(string fieldName);
        FieldDefinition getNIFieldDefinition(string fieldName);
        /// <summary>
        /// A field can be tested for inclusion in and exclusion from a query separately.
        /// </summary>
        bool isIncludedInQuery(FieldDefinition field);
        bool isExcludedFromQuery(FieldDefinition field);
        bool isAlwaysVisible(FieldDefinition def);
        /// <summary>
        /// Pairs of value and display text for a lookup field; filter is applied to the values.
        /// </summary>
        List<KeyValuePair<FieldValue, String>> getLookupValues(ContentLibrary lib, String field, Predicate<String> filter);
        string getListUUID();

        SharePointListSchemaTable getLibrarySchema();
    }

    public interface VFFieldDefinition : FieldDefinition {

        /// <summary>
        /// Renders a field and value pair as text for this field's type.
        /// </summary>
        String formatFieldAndValue(object value);
    }
    public interface VFFieldValue : FieldValue {

        /// <summary>
        /// Value as it is held on the node, with getQueryValue giving it in the form used in
        /// queries.
        /// </summary>
        object getNodeValue();
        object getQueryValue();
    }
    public interface VFMetadataItem : MetadataItem {

        /// <summary>
        /// Dirty state per field name, while MetadataItem.isDirty covers the whole item.
        /// </summary>
        bool isDirty(String fld);
        void setValue(String fld, Object val);
        object getValue(String fld);
         /// <summary>
         /// validate tells whether the new name is checked before it is set.
         /// </summary>
         void setItemName(String itemNameKey, String newName, bool validate);
    }
    public interface VFQueryFieldDefinition : VFFieldDefinition, FieldDefinition {

        /// <summary>
        /// Multi-valued query fields use getSingleQueryType for the type of each single value.
        /// </summary>
        bool isMulti();
        FieldTypeEnum getSingleQueryType();
    }
}
