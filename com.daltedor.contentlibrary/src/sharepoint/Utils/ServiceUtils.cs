using System;
using com.daltedor.utils;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;

namespace com.daltedor.contentlibrary.sharepoint.Utils
{
    /// <summary>
    /// looks up SharePoint users and groups
    /// </summary>
    /// <remarks></remarks>
    internal interface ISPPrincipalHelper
    {
        /// <summary>
        /// GetById takes a batch of keys so several principals can be fetched in one call.
        /// </summary>
        UserInfoData[] GetByName(String name);
        UserInfoData[] GetById(String[] keys);
        UserInfoData[] Search(String name);
        UserInfoData[] GetAll();
    }

    /// <summary>
    /// These enumerations are taken from Microsoft.SharePoint.SPContentClass so that we may use the names
    /// </summary>
    /// <remarks></remarks>
    internal enum SPContentClassGeneric
    {
        /// <summary>
        /// Names of content classes, kept as in SPContentClass so they can be used as strings.
        /// </summary>
        STS_Document, STS_Site, STS_Web
    }

    /// <summary>
    /// this enum is used to identify custom lists
    /// </summary>
    /// <remarks></remarks>
    internal enum SPContentClassKnownCustomLists
    {
        /// <summary>
        /// Numeric template ids of custom lists the client recognizes.
        /// </summary>
        None = 0,
        STS_List_544 = 544,
        STS_List_850 = 850
    }

    /// <summary>
    /// ListTemplateType comes from Microsoft.SharePoint.SPListTemplateType
    /// </summary>
    /// <remarks></remarks>
    internal enum SPContentClassSupportedLists
    {
        /// <summary>
        /// Template ids as in SPListTemplateType, written in hexadecimal or decimal, since only the
        /// numbers are compared.
        /// </summary>
        STS_List_DocumentLibrary = 101,
        STS_List_Announcements = 0x68,
        STS_List_Contacts = 0x69,
        STS_List_GenericList = 100,
        STS_List_IssueTracking = 0x44c,
        STS_List_Links = 0x67,
        STS_List_Tasks = 0x6b,
        //Document Library and Hi/group connections is covered by SPContentClassGeneric

        STS_List_TasksWithTimelineAndHierarchy = 171
    }

    /// <summary>
    /// Used to identify Templates
    /// </summary>
    /// <remarks></remarks>
    internal enum SPContentClassTemplate
    {
        /// <summary>
        /// Prefixes to which a list template number is appended to form a content class name.
        /// </summary>
        STS_List_,
        STS_ListItem_
    }

    /// <summary>
    /// Template ids of later list types, compared as numbers.
    /// </summary>
    internal enum SPListTemplateType2013 {
        None = 0,
        DesignCatalog = 124,
        AppDataCatalog = 125,
        HelpLibrary = 151,
        AccessRequest = 160,
        TasksWithTimelineAndHierarchy = 171,
        MaintenanceLogs = 175,
        MySiteDocumentLibrary = 700,

        /*App dev. site*/
        DeveloperSiteDraftApps = 1230
    }
}
