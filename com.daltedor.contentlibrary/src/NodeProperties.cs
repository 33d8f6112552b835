/*
 * Property-name constants grouped by level, with node, folder and library names each beginning
 * with their class's prefix. Each class derives from the previous one, so its constants are
 * reachable through the more specific class. Every name is joined from a prefix and a suffix when
 * compiled; e.g. NoDelete is "node.NoDelete". Because each class declares its own Prefix, the
 * prefix a constant gets depends on where it is declared and on how Prefix is qualified there.
 */
namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Defines site and folder properties when working with a ContentNode
    /// </summary>
    public class NodeProperties
    {
               /// <summary>
        /// Prefix string: "node."
        /// </summary>
        public const string Prefix = "node.";
        /// <summary>
        /// Property string: "node.NoDelete"
        /// </summary>
        public const string NoDelete = Prefix + "NoDelete";
        /// <summary>
        /// Property string: "node.PropertiesUrl"
        /// </summary>
        public const string PropertiesUrl = Prefix + "PropertiesUrl";
        /// <summary>
        /// Property string: "node.NoCut"
        /// </summary>
        public const string NoCut = Prefix + "NoCut";
        /// <summary>
        /// Property string: "node.UseGoToLocation"
        /// </summary>
        public const string UseGoToLocation = Prefix + "UseGoToLocation";
        /// <summary>
        /// Property string: "node.UrlBasedBreadCrumb"
        /// </summary>
        public const string UrlBasedBreadCrumb = Prefix + "UrlBasedBreadCrumb";
        /// <summary>
        /// Property string: "node.NoShare"
        /// </summary>
        public const string NoShare = Prefix + "NoShare";

        /// <summary>
        /// These names share the node. prefix, e.g. SiteUrl is "node.SiteUrl". As constants they
        /// are copied into calling code when it is compiled, so changing a value needs those
        /// callers rebuilt.
        /// </summary>
        public const string SiteUrl = Prefix + "SiteUrl";
        public const string ParentUrl = Prefix + "ParentUrl";
        public const string NoVersionHistory = Prefix + "NoVersionHistory";
        public const string InternalItemId = Prefix + "InternalItemId";
        public const string ReceivedById = Prefix + "ReceivedById";
        public const string FetchedOnTimeStamp = Prefix + "FetchedOnTimeStamp";
        public const string OnlineAccessUrl = Prefix + "OnlineAccessUrl";
        public const string OfflineAccessUrl = Prefix + "OfflineAccessUrl";
    }

    /// <summary>
    /// Inheriting NodeProperties makes FolderProperties.NoDelete and the other node names reachable
    /// through this class; they keep their node. values because each was computed where it was
    /// declared.
    /// </summary>
    public class FolderProperties: NodeProperties
    {
        /// <summary>
        /// This Prefix hides NodeProperties.Prefix for code inside this class, so an unqualified
        /// Prefix here would mean "folder."; the folder names qualify it explicitly, e.g.
        /// NoFileUpload is "folder.NoFileUpload".
        /// </summary>
        public const string Prefix = "folder.";
        #region properties

        /// <summary>
        /// Property string: "folder.NoFileUpload"
        /// </summary>
        public const string NoFileUpload = FolderProperties.Prefix + "NoFileUpload";
        /// <summary>
        /// Property string: "folder.NoFolderUpload"
        /// </summary>
        public const string NoFolderUpload = FolderProperties.Prefix + "NoFolderUpload";
        /// <summary>
        /// Property string: "folder.NoFolderCreation"
        /// </summary>
        public const string NoFolderCreation = FolderProperties.Prefix + "NoFolderCreation";
        /// <summary>
        /// Property string: "folder.NoRootFolderCreation"
        /// </summary>
        public const string NoRootFolderCreation = FolderProperties.Prefix + "NoRootFolderCreation";
        /// <summary>
        /// Property string: "folder.IsFoldersOnly"
        /// </summary>
        public const string IsFoldersOnly = FolderProperties.Prefix + "IsFoldersOnly";
        /// <summary>
        /// Property string: "folder.IsDocumentsOnly"
        /// </summary>
        public const string IsDocumentsOnly = FolderProperties.Prefix + "IsDocumentsOnly";
        /// <summary>
        /// Property string: "folder.IsDocumentSet"
        /// </summary>
        public const string IsDocumentSet = FolderProperties.Prefix + "IsDocumentSet";
        /// <summary>
        /// Property string: "folder.TreeViewUseDefaultView"
        /// </summary>
        public const string TreeViewUseDefaultView = FolderProperties.Prefix + "TreeViewUseDefaultView";
        /// <summary>
        /// Property string: "folder.TreeViewId"
        /// </summary>
        public const string TreeViewId = FolderProperties.Prefix + "TreeViewId";

        #endregion properties
    }

    /// <summary>
    /// Inherits both earlier sets, so LibraryProperties.NoDelete is "node.NoDelete" and
    /// LibraryProperties.NoFileUpload is "folder.NoFileUpload".
    /// </summary>
    public class LibraryProperties: FolderProperties
    {
        /// <summary>
        /// Hides FolderProperties.Prefix in turn; an unqualified Prefix inside this class, as used
        /// by SchemaPrefix, SettingsPrefix and CanUpload, means "library.".
        /// </summary>
        public const string Prefix = "library.";
        /// <summary>
        /// Unlike the property names around it, this value carries no prefix and equals the
        /// constant's own name.
        /// </summary>
        public const string SharePointOfflineLibrary = "SharePointOfflineLibrary";
        /// <summary>
        /// Nested prefixes add a second segment: SchemaPrefix is "library.schema." and
        /// SettingsPrefix is "library.settings.".
        /// </summary>
        public const string SchemaPrefix = Prefix + "schema.";
        public const string SettingsPrefix = Prefix + "settings.";
        #region properties

        /// <summary>
        /// Names from here on use the plain library. prefix unless they are built from SchemaPrefix
        /// or SettingsPrefix.
        /// </summary>
        public const string FieldsServerType = LibraryProperties.Prefix + "FieldsServerType";
        /// <summary>
        /// Property string: "library.HasRequiredFields"
        /// </summary>
        public const string HasRequiredFields = LibraryProperties.Prefix + "HasRequiredFields";
        /// <summary>
        /// Property string: "library.HasCommitRequiredFields"
        /// </summary>
        public const string HasCommitRequiredFields = LibraryProperties.Prefix + "HasCommitRequiredFields";
        public const string IsRecycleBin = LibraryProperties.Prefix + "IsRecycleBin";
        public const string IsAPersonLibrary = LibraryProperties.Prefix + "IsAPersonLibrary";
        public const string LibrarySize = LibraryProperties.Prefix + "LibrarySize";
        public const string SupportsWebApps = LibraryProperties.Prefix + "SupportsWebApps";
        /// <summary>
        /// From here through Description the names use SchemaPrefix, e.g. DocTemplateUrl is
        /// "library.schema.DocTemplateUrl"; UseDefaultView returns to the plain library. prefix.
        /// </summary>
        public const string DocTemplateUrl = SchemaPrefix + "DocTemplateUrl";
        public const string EnableAttachments = SchemaPrefix + "EnableAttachments";
        public const string RequireCheckout = SchemaPrefix + "RequireCheckout";
        public const string EnableMinorVersion = SchemaPrefix + "EnableMinorVersion";
        public const string EnableVersioning = SchemaPrefix + "EnableVersioning";
        public const string EnableModeration = SchemaPrefix + "EnableModeration";
        public const string Description = SchemaPrefix + "Description";
        public const string UseDefaultView = LibraryProperties.Prefix + "UseDefaultView";
        public const string IsShareByMeOrPublic = LibraryProperties.Prefix + "IsShareByMeOrPublic";
        public const string IsVirtualLibrary = LibraryProperties.Prefix + "IsVirtualLibrary";
        public const string IsSearchResultsLibrary = LibraryProperties.Prefix + "IsSearchResultsLibrary";
        public const string LibraryIcon = LibraryProperties.Prefix + "LibraryIcon";
        public const string ListType = LibraryProperties.Prefix + "ListType";
        public const string ListTemplate = LibraryProperties.Prefix + "ListTemplate";
        public const string DefaultOrderByField = LibraryProperties.Prefix + "DefaultOrderByField";
        public const string DefaultOrderByFieldAscending = LibraryProperties.Prefix + "DefaultOrderByFieldAscending";
        /// <summary>
        /// Property string: "library.ListDisplayName"
        /// </summary>
        public const string ListDisplayName = LibraryProperties.Prefix + "ListDisplayName";
        /// <summary>
        /// Property string: "library.SupportsOfflineLibrarySync"
        /// </summary>
        public const string SupportsOfflineLibrarySync = LibraryProperties.Prefix + "SupportsOfflineLibrarySync";
        /// <summary>
        /// Property string: "library.SupportsGetContentNodesById"
        /// </summary>
        public const string SupportsGetContentNodesById = LibraryProperties.Prefix + "SupportsGetContentNodesById";
        /// <summary>
        /// Only this name uses SettingsPrefix, giving "library.settings.AllowNewVideoDocSet".
        /// </summary>
        public const string AllowNewVideoDocSet = SettingsPrefix + "AllowNewVideoDocSet";
        public const string SupportsRecentItemsView = LibraryProperties.Prefix + "SupportsRecentItemsView";
        public const string FullySupportsPersonalViews = LibraryProperties.Prefix + "FullySupportsPersonalViews";
        public const string SupportsDuplicateFileNames = LibraryProperties.Prefix + "SupportsDuplicateFileNames";
        public const string SupportsMetadata = LibraryProperties.Prefix + "SupportsMetadata";
        public const string SupportsMetadataEditing = LibraryProperties.Prefix + "SupportsMetadataEditing";
        public const string SupportsViewActions = LibraryProperties.Prefix + "SupportsViewActions";
        public const string SupportsViewCreation = LibraryProperties.Prefix + "SupportsViewCreation";
        public const string ImplicitNewTemplates = LibraryProperties.Prefix + "ImplicitNewTemplates";
        /// <summary>
        /// Built with the unqualified Prefix, which resolves to "library." here, and a lowercase
        /// suffix, giving "library.canUpload"; its lowercase c differs from the other names.
        /// </summary>
        public const string CanUpload = Prefix + "canUpload";

        #endregion properties
    }


}
