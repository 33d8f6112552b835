/*
 * Declares the shared contracts and constant sets of the social layer that sits over the content
 * library. String constants name lists, views, search modes and query argument keys. Int constants
 * code principal kinds, id kinds and share access levels. ISocialSite is the entry point: it is
 * initialized with stored data, a host cache and a task manager, then serves list descriptors,
 * list entries and tags. Feature-specific operations are split into manager interfaces for likes,
 * communities, blogs, files, follows, Office 365 groups and channels, mail and access checks.
 */
using System;
using Utils = com.daltedor.utils.Utils;
using IProperties = com.daltedor.utils.IProperties;
using IPropertiesBase = com.daltedor.utils.IPropertiesBase;
using IHostCache = com.daltedor.utils.IHostCache;
using ITaskManager = com.daltedor.utils.ITaskManager;
using ContentNode = com.daltedor.contentlibrary.ContentNode;
using ContentLibrary = com.daltedor.contentlibrary.ContentLibrary;
using ContentInputStream = com.daltedor.contentlibrary.ContentInputStream;
using ConnectionInfo = com.daltedor.contentlibrary.ConnectionInfo;
using Folder = com.daltedor.contentlibrary.Folder;
using Document = com.daltedor.contentlibrary.Document;
using ContentType = com.daltedor.contentlibrary.ContentType;
using MembershipType = com.daltedor.configurations.MembershipType;
using NavigationConfiguration = com.daltedor.configurations.NavigationConfiguration;
using EWSID = com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID;
using SiteWebProxyData = com.daltedor.contentlibrary.SiteWebProxyData;
using IOData = com.daltedor.sharepoint.services.microsoftgraph.IOData;

namespace com.daltedor.social
{
    /// <summary>
    /// Class holding all provider and sites constants
    /// </summary>
	public static class Constants
	{
  		/// <summary>
  		/// Every list id shares the "com.daltedor.social.list." prefix. Because these are C# const
  		/// fields, their values are copied into each calling assembly at compile time, so changing
  		/// one requires rebuilding every assembly that uses it.
  		/// </summary>
  		public const String BLOGS_LIST_ID = "com.daltedor.social.list.blogs";
  		public const String PROFILES_LIST_ID = "com.daltedor.social.list.profiles";
  		public const String COMMUNITY_LIST_ID = "com.daltedor.social.list.communities";
  		public const String ACTIVITIES_LIST_ID = "com.daltedor.social.list.activities";
  		public const String UBLOG_LIST_ID = "com.daltedor.social.list.ublog";
  		/// <summary>
  		/// The constant's name and its string value use different words. Code that searches for the
  		/// stored value must look for the value, not the name.
  		/// </summary>
  		public const String BOOKMARKS_LIST_ID = "com.daltedor.social.list.dogear";
  		public const String FILES_LIST_ID = "com.daltedor.social.list.files";
  		public const String FILES_SEARCH_LIST_ID = "com.daltedor.social.list.files.search";
  		public const String WIKIS_LIST_ID = "com.daltedor.social.list.wikis";
  		public const String WIKIS_SEARCH_LIST_ID = "com.daltedor.social.list.wikis.search";
  		public const String ALL_LIST_ID = "com.daltedor.social.list.all";
  		public const String NEWS_LIST_ID = "com.daltedor.social.list.news";
  		public const String ACTIVITYSTREAMS_LIST_ID = "com.daltedor.social.list.activitystreams";
  		public const String FORUMS_LIST_ID = "com.daltedor.social.list.forums";
  		public const String METRICS_LIST_ID = "com.daltedor.social.list.metrics";
        /// <summary>
        /// Unlike the ids around it, this value is not under the ".list." prefix, so any prefix
        /// test on list ids will not match it.
        /// </summary>
        public const String FOLLOWED_SITES_RESOURCE_ID = "com.daltedor.social.followed.sites";
		public const String DEFAULT_LIST_ID = "com.daltedor.social.list.default";
  		public const String DEFAULT_VIEW_ID = "com.daltedor.social.view.default";


  		/// <summary>
  		/// Search keys are compared as exact strings. Some are bare words ("userid", "email") and
  		/// others are dotted ("search.by.titles"), so no single naming pattern covers them all.
  		/// </summary>
  		public const String SEARCH_BY_USERID = "userid";
        public const String SEARCH_BY_TITLES = "search.by.titles";
        public const String SEARCH_BY_EMAIL = "email";

        /// <summary>
        /// Argument-name keys. The values are case-sensitive strings and mix styles, for example
        /// "filterType" beside "getuserprofile", so each must be copied exactly.
        /// </summary>
        public const String ARG_GETUSERPROFILE = "getuserprofile";
        public const String ARG_GETUSERPROFILE_DONT_ADD_COLLEAGUE_STATUS = "getuserprofile_dont_add_colleague_status";
        public const String ARG_USEPROFILESERVICE = "useprofileservice";
        public const String ARG_FILTER_TYPE = "filterType";
        public const String ARG_COMMUNITY_ID = "communityId";
        public const String ARG_NUM_EXCLUDED = "numExcluded";
        public const String ARG_RECURSIVE = "recursive";
        public const String ARG_CATEGORY = "category";
        public const String ARG_ISEXACT = "isExact";
        public const String ARG_CATEGORY_ALL = "all";
        public const String ARG_CATEGORY_DOCUMENT = "document";
        public const String ARG_CATEGORY_COLLECTION = "collection";

        public const String SEARCH = "search";
        public const String SEARCH_BY_DOCUMENT_LABEL = "document.label";
        public const String SEARCH_BY_DOCUMENT_ID = "document.id";
        public const String SEARCH_BY_FOLDER_ID = "folder.id";
        public const String SEARCH_BY_ACCESS = "search.access";

        public const String UPDATE_STATUS_VIEW_ID = "com.daltedor.social.view.update-status";
        /// <summary>
        /// This view id's value is simply its own name, unlike the dotted view id above it.
        /// </summary>
        public const String MORE_DETAILS_VIEW_ID = "MORE_DETAILS_VIEW_ID";
    }
    /// <summary>
    /// These are plain int constants rather than an enum, so any int is accepted wherever a
    /// principal type is expected. Zero is not assigned, so a field left at its default of 0
    /// matches none of them.
    /// </summary>
    public static class PrincipalType
    {
        public const int User = 1;
        public const int Group = 2;
        public const int Community = 3;
        public const int Virtual = 4;
        public const int External = 5;
    }
    /// <summary>
    /// The codes run from 0 to 6 with None at 0, so an int that was never set reads as None. Custom
    /// has no level of its own; ISharingAssignment exposes a CustomAccessLevel string next to
    /// Access.
    /// </summary>
    public static class ShareAccess
    {
        public const int None = 0;
        public const int View = 1;
        public const int Edit = 2;
        public const int Owner = 3;
        public const int Contributor = 4;
        public const int FullControl = 5;
        public const int Custom = 6;
    }

    /// <summary>
    /// Pairs a count preference held as a NavigationConfiguration with an upper limit on how many
    /// items may be requested.
    /// </summary>
    public interface ManageableItemCount
    {
        NavigationConfiguration getCountPref();
        /// <summary>
        /// The maximum number of items that can be requested
        /// </summary>
        int getMaxCount();
    }

    public interface ISocialSite
    {
        ConnectionInfo getConnectionInfo2();

        /// <summary>
        /// Receives a previously stored object array along with the host cache, task manager, a
        /// default cache lifetime in minutes, a fault-injection flag and a user-agent string. It
        /// also returns an object array, so caller and implementation depend on a positional layout
        /// that the compiler cannot check.
        /// </summary>
        object[] initialize(object[] arrCacheData, IHostCache hostCache,
                   ITaskManager taskManager, int defaultCacheDurationMinutes, bool injectFault, string userAgent);
        IListDescriptor[] getLists();
        IListDescriptor getList(string listId);
        /// <summary>
        /// Unlike IListManager.getListEntries, this takes no IListDescriptor; the site version is
        /// driven only by the query and page arguments.
        /// </summary>
        IListEntry[] getListEntries(QueryArguments query, PageArguments page);
        IListEntry getListEntry(string entryUri);
        Tag[] getTags(QueryArguments query);
        /// <summary>
        /// The new entry is passed as a string. The operations that return void below can report
        /// failure only by throwing.
        /// </summary>
        IListEntry createListEntry(OperationArguments args, string newEntry);
        void deleteListEntry(OperationArguments args);
        void postListEntry(OperationArguments args);
        IListEntry restoreListEntry(OperationArguments args);
        void purgeDeletedEntries(OperationArguments args);
        /// <summary>
        /// Features are identified by a title string, so a spelling that does not match is treated
        /// the same as an unsupported feature, according to whatever the implementation decides.
        /// </summary>
        bool isSupportedFeature(String featureTitle);
        void clearCache();
        IListEntry uploadFile(String relativePath, ContentInputStream uploadFileStream, bool visiblePublic);
        /// <summary>
        /// Takes an object that stands for a class type and returns an untyped object, so callers
        /// must cast the result to the manager interface they asked for.
        /// </summary>
        object getInterface(object classType);
    }

    /// <summary>
    /// Id kinds run from 1 to 3. Zero is unused, so an unset int matches no kind.
    /// </summary>
    public static class IdType
    {
        public const int AccountName = 1;
        public const int Email = 2;
        public const int GUID = 3;
    }
    /// <summary>
    /// Describes one principal together with the access it is given. Access is the only property
    /// with a setter, so the access level can be changed on an existing assignment while its
    /// identity fields stay read-only.
    /// </summary>
    public interface ISharingAssignment
    {
        IProperties Properties
        {
            get;
        }

        int PrincipalType
        {
            get;
        }
        int IdType
        {
            get;
        }

        String Id
        {
            get;
        }
        String Title
        {
            get;
        }
        /// <summary>
        /// Values are in the range of: ShareAccess
        /// </summary>
        int Access
        {
            get; set;
        }
        String CustomAccessLevel
        {
            get;
        }



    }
    /// <summary>
    /// This has no members. It serves only as a common base type, and IListManager derives from it.
    /// </summary>
    public interface IManager { }

    /// <summary>
    /// The per-list counterpart of ISocialSite's list methods. Each call takes the IListDescriptor
    /// it applies to instead of relying on arguments alone.
    /// </summary>
    public interface IListManager : IManager
    {
        IListEntry getListEntry(string entryUri);
        IListEntry[] getListEntries(IListDescriptor listDescriptor, QueryArguments query, PageArguments page);
        Tag[] getTags(IListDescriptor listDescriptor, QueryArguments query);
        IListEntry createListEntry(IListDescriptor listDescriptor, string newEntry);
        void deleteListEntry(IListDescriptor listDescriptor, IListEntry listEntry);
    }
    /// <summary>
    /// Besides getId it offers matchId, whose matching rule is left to the implementation.
    /// requiresSearchParameters tells callers whether a query needs search input before entries can
    /// be listed.
    /// </summary>
    public interface IListDescriptor
    {
        IViewDescriptor[] getViews();
        string getName();
        string getId();
        bool matchId(string listId);
        SearchMethod[] getSearchMethods();
        bool requiresSearchParameters();
        /// <summary>
        /// Takes the same kind of class-type object as ISocialSite.getInterface.
        /// </summary>
        bool isImplementing(object classType);
        string getListViewUrl();
    }
    /// <summary>
    /// Extends IIconDescriptor, so every view must also supply getIconLookup.
    /// </summary>
    public interface IViewDescriptor : IIconDescriptor
    {

        String getName();
        String getId();
        String getGroup();

        bool isUserSpecific();
        bool isSearchable();
        bool isDefault();
        bool isAutoRefreshable();
        String getAccessUrl();
        bool supportsFeedEntriesCount();
    }
    public interface IIconDescriptor
    {
        String getIconLookup();
    }

    /// <summary>
    /// getProperty returns an array so a property can hold several values, and getSimpleProperty
    /// returns a single object. getProperties returns a jagged array in the same multi-valued shape
    /// for a set of names.
    /// </summary>
    public interface IListEntry
    {
        // basic properties are kept
        String getId();
        String getTitle();
        // post redirect get uri
        String getUrl();
        /// <summary>
        /// Abstract property names for extended properties
        /// </summary>
        String[] getPropertyNames();
        Object[] getProperty(String propertyName);
        Object getSimpleProperty(String propertyName);

        Object[][] getProperties(String[] propertyNames);
        string getStringProperty(string name);

    }

    /// <summary>
    /// Both calls return an IListEntry instead of void, so callers receive an entry back after the
    /// change.
    /// </summary>
    public interface ILikesManager
    {
        IListEntry recommend(IListEntry entry, bool recommend);
        IListEntry flagReport(IListEntry entry, string reason);
    }

    public interface IActivityManager
    {
        /// <summary>
        /// The due date is a string rather than a DateTime, so its format is not enforced by the
        /// type system.
        /// </summary>
        IListEntry createActivity(string title, string dueDate, string description,
                String[] tags);

        void toggleTodo(String todoId);
    }
    public interface ICommunityManager
    {
        String getCommunityFeedUrl(String communityUuid);
        IListEntry createCommunity(String title, String accessLevel, String description,
                String[] tags);
        IListEntry createDiscussionForumTopic(String uri, String title, String content);

        IListEntry[] getOwners(IListEntry communityEntry);
        void requestMembership(IListEntry communityEntry, String requestText);

        void joinCommunity(IListEntry communityEntry);
        void leaveCommunity(IListEntry communityEntry);
        /// <summary>
        /// The second flag controls whether membership is also checked against a parent community
        /// when one exists.
        /// </summary>
        bool isMember(IListEntry communityEntry, bool applyToParentIfExists);
        void declineInvitation(IListEntry communityEntry);
    }
    public interface ICommunity
    {
        void addMemberByEmail(String email);
        void addMemberById(String userId);
    }
    public interface IBlogManager
    {
        IListEntry createBlogEntry(String uri, String title, String content);
        String getBlogEntriesFeedUrl(String blogHandle);
    }
    public interface IWikiManager
    {
        String getWikiPreviewMarkup(string uri);

    }
    public interface IMicroBloggerManager
    {

        /// <summary>
        /// Posts take the target URI as a string; getCommunityUpdatesPostUri gives one such URI for
        /// a community id.
        /// </summary>
        IListEntry updateStatus(string content, String updatesUri);
        IListEntry postComment(String content, String repliesUri, String activityType);
        IListEntry writeMessage(String content, String userId);
        String getCommunityUpdatesPostUri(String communityId);

    }

    public interface IUserProfileManager
    {
        /// <summary>
        /// Each profile lookup accepts both a user id and an email, so a caller may supply
        /// whichever one it has.
        /// </summary>
        String getProfileViewUrl(string userid, string email);
        string getProfilePhotoUrl(string userid, string email);
        ContentInputStream getProfilePhotoStream(string userid, string email);
        void inviteColleague(string userid);
        void clearProfileService();
    }

    public interface IPrincipalManager
    {
        /// <summary>
        /// Looks up principals by a text prefix, with an int limit on how many results come back.
        /// </summary>
        PrincipalData[] getBeginsWith(string text, int limit);
    }
    /// <summary>
    /// A MailDocument is an interface that extends the functionaltiy
    /// of the standard content library document. It exposes a method
    /// used for converting a regular corporate mail file (EML) into
    /// its constituate attachments with links to those attachments.
    /// In addition, the MailDocument has a method for getting back
    /// those attachments.
    /// </summary>
    public interface MailDocument : Document
    {
        /// <summary>
        /// Extends the content library Document with an EWSID and attachment-link handling.
        /// </summary>
        EWSID getEWSId();
        /// <summary>
        /// The body is passed with an isHtml flag, so the same call serves both HTML and plain-text
        /// mail bodies.
        /// </summary>
        void replaceAttachmentsWithLinks(AttachmentLink[] links, String body, bool isHtml);
        AttachmentLink[] getAttachmentLinks();
    }

    public interface IEWSManager
    {
        /// <summary>
        /// Besides the source address, EWS id, name, parent folder and content type, this takes a
        /// team channel argument.
        /// </summary>
        MailDocument createMailDocument(String sourceAddress, EWSID ewsId, String name, Folder parent, ContentType ct, IOffice365TeamChannel channel);
    }

    /// <summary>
    /// Inherits IPropertiesBase, so a file-share manager also carries a property set. getFullEntry
    /// is overloaded to accept either a link string or a ContentNode with a full flag.
    /// </summary>
    public interface IFileShareManager : IPropertiesBase
    {
        IListEntry getFullEntry(string link);
        IListEntry getFullEntry(ContentNode node, bool full);
        ISharingAssignment[] getSharedWith(IListEntry entry);
        ISharingAssignment[] getShareWithMatch(string scope, string namePrefix, bool fastList, bool internalOnly);
        ISharingAssignment[] getRecentSharedWith();
        void addToFolder(Folder folder, IListEntry doc, bool allowMembersToEdit);
        void moveToFolder(Folder target, ContentNode source, IPropertiesBase moveOptions);
        void changeVisibility(IListEntry fileOfFolderEntry, String visibility);
        void removeShare(IListEntry fileOrFolderEntry, ISharingAssignment share);
        void removeExternalShare(IListEntry fileOrFolderEntry);
        /// <summary>
        /// Applies several assignments in one call. forcePublic and an optional message travel with
        /// them, and updateShare takes the same inputs apart from the message.
        /// </summary>
        void share(IListEntry fileOrFolderEntry, ISharingAssignment[] shareWith, bool forcePublic, string message);
        String createOrganizationLink(String url, bool canEdit);

        void updateShare(IListEntry fileOrFolderEntry, 
            ISharingAssignment[] shareWith, bool forcePublic);

        void setAllowOthersToShare(IListEntry fileEntry, bool allowOthersToShare);
        void stopSharing(Document document);
        bool canShare(IListEntry fileOfFolderEntry, bool escapeSpecialCharacters);

        bool isAvailable();
        /// <summary>
        /// Both permission queries return plain ints rather than a typed value.
        /// </summary>
        int getGrantPermission(IListEntry entry);
        int checkPermissions(IListEntry entry, String id, int idType);
        bool isFileLink(String link);
        Folder[] getFolderDetails(ContentLibrary library, IListEntry entry);
        void updateFolderDetails(IListEntry entry, String fileId);
        void removeFromFolder(String folderId, String fileId);
    }

    public interface IFollowManager
    {
        void follow(String resourceType, String resourceId);
        void unfollow(String resourceType, String resourceId);
        bool isFollowed(String resourceType, String resourceId);
        FollowedResource[] getFollowedResources(String resourceType, bool refresh);
        void pinFile(Document document, bool pin);
        void pinFolder(Folder folder, bool pin);
        void followFile(Document document, bool follow);
        void followFolder(Folder folder, bool follow);
        /// <summary>
        /// The @ prefix lets the C# keyword lock be used as a parameter name.
        /// </summary>
        void lockFile(Document document, bool @lock);
        void refresh();
    }
    public interface IPersistentPreferenceProvider
    {
        /// <summary>
        /// Preferences are stored under string keys with untyped object values, so readers must
        /// cast what getSavedPref returns.
        /// </summary>
        Object getSavedPref(string key);
        void savePref(string key, Object value);
    }
    public interface IOffice365GroupsManager
    {
        /// <summary>
        /// Accepts SiteWebProxyData for the manager to hold; the interface itself does not say
        /// which later calls use it.
        /// </summary>
        void setProxyData(SiteWebProxyData proxy);
        IOffice365Group[] getGroups(bool refresh);
        IOffice365Group getGroup(string id);
        IOffice365Group getContainingGroup(string fullUrl);
        ContentLibrary getChatAndMeetings(IPersistentPreferenceProvider prefProvider);
        IOffice365TeamChannel[] getAllChannels(bool refresh);
    }

    /// <summary>
    /// Extends IOData. setUrl is the only mutator; everything else here reads state or, through
    /// getTeamChannels and getTeamChannel, fetches channels with refresh flags.
    /// </summary>
    public interface IOffice365Group : IOData
    {
        string getSiteUrl();
        string getDisplayName();
        string getEmailAddress();
        void setUrl(string url);
        string getLibId();
        bool isFavorite();
        bool isPublic();
        bool isTeam();
        bool isArchived();
        IOffice365TeamChannel[] getTeamChannels(bool refresh, bool resolveUrls);
        IOffice365TeamChannel getTeamChannel(bool refresh, string channelId);
    }

    public interface IOffice365TeamChannel : IOData
    {
        void setUrl(string url);
        bool isUrlResolved();
        IOffice365Group getTeam();
        MembershipType getMembershipType();
        string getDisplayName();
        string getDescription();
        string getEmailAddress();
        string getWebUrl();
        string getLibraryId(bool resolve);
        /// <summary>
        /// Attachment names are passed as a jagged string array, so each inner array can have its
        /// own length.
        /// </summary>
        bool sendAdaptiveCard(string text, EmailDetails details, string[][] attachmentNames);
        IChannelMemeber[] getChannelMembers();
        int compareWith(IOffice365TeamChannel other);
    }
    /// <summary>
    /// The interface name is spelled as shown. Each member links back to its channel through
    /// getChannel.
    /// </summary>
    public interface IChannelMemeber
    {
        IOffice365TeamChannel getChannel();
        string getId();
        string getDisplayName();
        string getEmailAddress();
        string getUserId();
    }
    public interface IRecentLocationsManager
    {
        IRecentLocation[] getRecentLocations(bool refresh);
    }
    /// <summary>
    /// getLastModified returns an untyped object while getSize returns a long, so callers must cast
    /// the timestamp themselves.
    /// </summary>
    public interface IRecentLocation : IOData
    {
        string getSiteUrl();
        string getLibraryId();
        object getLastModified();
        string getWebUrl();
        string getWebDavUrl();
        string getName();
        long getSize();
    }
    public interface IVerifyAccessManager
    {
        /// <summary>
        /// Takes parallel arrays of URLs and login names and returns an array of AccessResult
        /// values.
        /// </summary>
        AccessResult[] filterByAccess(String[] urls, String[] loginNames);

    }
}
