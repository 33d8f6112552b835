/*
 * String constants for property keys and a few value sets, grouped into sections by the comments.
 * All are const fields, so their values are copied into each referencing assembly at compile time,
 * and a change takes effect there only once those assemblies are rebuilt. Several values are
 * shared by more than one constant. Adding the postfixes to some base names reproduces full keys,
 * so changing either side can break that match.
 */
namespace com.daltedor.social
{
    public class PropNames
    {
        /// <summary>
        /// Lower-case "id". PROP_POSTFIX_ID below is "Id" with a capital I, so the two are
        /// different keys under a case-sensitive comparison.
        /// </summary>
        public const string PROP_ID = "id";

        public const string PROP_URL = "url";

        /* Postfixes */
        public const string PROP_POSTFIX_ID = "Id";

        /// <summary>
        /// Appended to a camelCase base, these give keys such as "contributor" plus "Name" =
        /// "contributorName", which is exactly the value of PROP_CONTRIBUTOR_NAME.
        /// </summary>
        public const string PROP_POSTFIX_NAME = "Name";

        public const string PROP_POSTFIX_EMAIL = "Email";

        /// <summary>
        /// No value in this class ends in "State", so a key built with this postfix has no full
        /// constant here.
        /// </summary>
        public const string PROP_POSTFIX_STATE = "State";

        /// <summary>
        /// With this postfix, "published", "updated" and "dueDate" give the values of
        /// PROP_PUBLISHED_TIME_STAMP, PROP_UPDATED_TIME_STAMP and PROP_DUE_DATE_TIME_STAMP.
        /// </summary>
        public const string PROP_POSTFIX_TIME_STAMP = "TimeStamp";

        public const string PROP_TITLE = "title";

        /* Produced from <a/>[@rel="self"]/[@href] */
        public const string PROP_ENTRY_URI = "entryUri";

        /* Produced from <a/>[@rel="alternate"][@href] */
        public const string PROP_ALTERNATE_URI = "alternateUri";

        /* Produced from <a/>[@rel="service.feed"][@href] */
        public const string PROP_FEED_URI = "feedUri";

        public const string PROP_POST_URI = "postUri";

        /// <summary>
        /// Unlike the camelCase keys around it, this value is the constant's own name in upper
        /// case, as are most keys at the end of this class.
        /// </summary>
        public const string PROP_UPDATED_LOCATION = "PROP_UPDATED_LOCATION";

        /* Produced from <a/>[@rel="replies"][@href] */
        public const string PROP_REPLIES_URI = "repliesUri";

        public const string PROP_UUID = "uuid";

        /// <summary>
        /// The value contains a dot but is a single literal key. As with the dotted activity keys
        /// below, none of its parts is defined as a separate constant.
        /// </summary>
        public const string PROP_FETCHED_ON_TIMESTAMP = "node.FetchedOnTimeStamp";

        /* Produced from
         * 
         * <social:parentId/>
         * or 
         * <thr:in-reply-to ... />[@ref] in its "tag:IBMSANJOSE," container */
        public const string PROP_PARENT_UUID = "parentUuid";

        public const string PROP_PROFILE_VIEW_URL = "profileViewUrl";

        public const string PROP_PROFILE_PHOTO_URL = "profilePhotoUrl";

        /// <summary>
        /// Base for the author keys: adding the Id, Name and Email postfixes gives exactly
        /// "authorId", "authorName" and "authorEmail", the values of the next three constants.
        /// </summary>
        public const string PROP_AUTHOR = "author";

        /* Produced from <social:userid/> and <social:userState/> */
        public const string PROP_AUTHOR_ID = "authorId";

        /* Produced from <social:displayName/> */
        public const string PROP_AUTHOR_NAME = "authorName";

        public const string PROP_AUTHOR_EMAIL = "authorEmail";

        /// <summary>
        /// Same value as PROP_ACCESS_CONTRIBUTOR, so the two cannot be told apart by value. The Id,
        /// Name and Email postfixes give the three contributor keys that follow.
        /// </summary>
        public const string PROP_CONTRIBUTOR = "contributor";

        /* Produced from <social:userid/> and <social:userState/> */
        public const string PROP_CONTRIBUTOR_ID = "contributorId";

        /* Produced from <social:displayName/> */
        public const string PROP_CONTRIBUTOR_NAME = "contributorName";

        public const string PROP_CONTRIBUTOR_EMAIL = "contributorEmail";

        public const string PROP_TYPE = "type";

        public const string PROP_LIST_TYPE = "listType";

        public const string PROP_SUB_TYPE = "subType";

        public const string PROP_SUMMARY = "summary";

        /* Produced from
         * 
         * <summary type="json"><![CDATA[ ... jsonExtended/3.0 entities ... ]]></summary> 
         */
        public const string PROP_SUMMARY_EXTRA = "PROP_SUMMARY_EXTRA";

        public const string PROP_CONTENT = "content";

        public const string PROP_PUBLISHED = "published";

        public const string PROP_PUBLISHED_TIME_STAMP = "publishedTimeStamp";

        public const string PROP_UPDATER = "updater";

        public const string PROP_UPDATED = "updated";

        /// <summary>
        /// The value is "updatedStamp", a different string from PROP_UPDATED_TIME_STAMP
        /// ("updatedTimeStamp"), so the two keys never match each other.
        /// </summary>
        public const string PROP_UPDATE_STAMP = "updatedStamp";

        public const string PROP_UPDATED_TIME_STAMP = "updatedTimeStamp";

        public const string PROP_TAGS = "tags";

        public const string PROP_IN_REPLY_TO_REF_ID = "inReplyToRefId";

        /* Tentative value of the potential comment's parent. Changed if the comment is submitted as a reply */
        public const string PROP_POTENTIAL_PARENT_ID = "potentialParentId";

        /// <summary>
        /// This and the next value equal "objectType" plus the Id and Name postfixes, though no
        /// constant holds "objectType" alone.
        /// </summary>
        public const string PROP_OBJECT_TYPE_ID = "objectTypeId";

        public const string PROP_OBJECT_TYPE_NAME = "objectTypeName";

        public const string PROP_IMAGE = "image";

        public const string PROP_VCARD = "vCard";

        public const string PROP_VCARD_URL = "vCardUrl";

        /// <summary>
        /// These service keys end in "Url", while the status, board, colleague and extension keys
        /// below end in "Uri". The suffixes differ by one letter and do not match.
        /// </summary>
        public const string PROP_ACTIVITIES_URL = "activitiesUrl";

        public const string PROP_PROFILE_URL = "profileUrl";

        public const string PROP_BOOKMARKS_URL = "bookmarksUrl";

        public const string PROP_COMMUNITIES_URL = "communitiesUrl";

        public const string PROP_FILES_URL = "filesUrl";

        public const string PROP_WIKIS_URL = "wikisUrl";

        public const string PROP_BLOGS_URL = "blogsUrl";

        /* There is no forums */
        public const string PROP_FORUMS_URL = "forumsUrl";

        public const string PROP_STATUS_URI = "statusUri";

        public const string PROP_THE_BOARD_URI = "theBoardUri";

        public const string PROP_COLLEAGUE_URI = "colleagueUri";

        public const string PROP_EXTENSION_URI = "extensionUri";

        public const string PROP_LOCAL_TIME = "localTime";

        public const string PROP_TIMEZONE = "timeZone";

        public const string PROP_COUNTRY = "country";

        /// <summary>
        /// The counter keys share the "numberOf" prefix, and PROP_NUMBER_OF_MEMBERS in the
        /// communities section follows it too.
        /// </summary>
        public const string PROP_NUMBER_OF_COMMENTS = "numberOfComments";

        public const string PROP_NUMBER_OF_VISITS = "numberOfVisits";

        public const string PROP_NUMBER_OF_RECOMMENDATIONS = "numberOfRecommendations";

        /// <summary>
        /// The value starts with a capital R, unlike the camelCase keys beside it, so a
        /// case-sensitive lookup needs "RecommendationsFeed" exactly.
        /// </summary>
        public const string PROP_RECOMMENDATIONS_FEED = "RecommendationsFeed";

        /* ------------------------------ Networking ------------------------------- */
        public const string PROP_CONNECTION_URI = "connectionUri";

        public const string PROP_CONNECTION_STATUS = "connectionStatus";

        public const string PROP_CONNECTION_TARGET = "connectionTarget";

        public const string PROP_CONNECTION_STATUS_ACCEPTED = "accepted";

        /// <summary>
        /// The same "pending" string as PROP_FLAGS_PENDING and PROP_MODERATION_STATUS_PENDING, so
        /// the value alone does not show which of the three sets it came from.
        /// </summary>
        public const string PROP_CONNECTION_STATUS_PENDING = "pending";

        public const string PROP_CONNECTION_STATUS_UNCONFIRMED = "unconfirmed";

        /* ------------------------------ Files ------------------------------- */
        /* wiki, forum, event, bookmark, library, community and file */
        public const string PROP_ICON = "icon";

        public const string PROP_PERMISSIONS = "permissions";

        public const string PROP_CHILDREN_URI = "childrenUri";

        /* ------------------------------ Moderation ------------------------------- */
        public const string PROP_FLAGS = "flags";

        public const string PROP_FLAGS_PENDING = "pending";

        public const string PROP_FLAGS_REJECTED = "rejected";

        public const string PROP_FLAGS_QUARANTINED = "quarantined";

        // Share
        public const string PROP_DUE_DATE = "dueDate";

        public const string PROP_DUE_DATE_TIME_STAMP = "dueDateTimeStamp";

        public const string PROP_CONTAINER_ID = "containerId";

        public const string PROP_FILES = "files";

        public const string PROP_FILE_ENTRY_TYPE = "fileEntryType";

        public const string PROP_DOCUMENT = "document";

        public const string PROP_LIBRARY_ID = "libraryId";

        public const string PROP_LIBRARY_TYPE = "libraryType";

        /// <summary>
        /// Library type values. "community" is also the value of PROP_VISIBILITY_COMMUNITY and
        /// PROP_COMMUNITY, while the personalFiles and communityFiles values below are distinct.
        /// </summary>
        public const string PROP_LIBRARY_TYPE_PERSONAL = "personal";

        public const string PROP_LIBRARY_TYPE_COMMUNITY = "community";

        /* <!-- used in query to return public files from my personal library --> */
        public const string PROP_LIBRARY_TYPE_PERSONAL_FILES = "personalFiles";

        /* <!-- used in query to return public files from my communities library --> */
        public const string PROP_LIBRARY_TYPE_COMMUNITY_FILES = "communityFiles";

        public const string PROP_COLLECTION = "collection";

        public const string PROP_COLLECTION_UUID = "collectionUuid";

        public const string PROP_DOWNLOAD_LINK = "downloadLink";

        public const string PROP_EDIT_MEDIA_LINK = "editMediaLink";

        public const string PROP_SIZE_IN_BYTES = "sizeInBytes";

        public const string PROP_TOTAL_SIZE = "totalSize";

        public const string PROP_VISIBILITY = "visibility";

        public const string PROP_VISIBILITY_DISPLAY = "visibilityDisplay";

        public const string PROP_NUMBER_OF_FILES = "numberOfFiles";

        public const string PROP_NUMBER_OF_SHARES = "numberOfShares";

        public const string PROP_NUMBER_OF_VERSIONS = "numberOfVersions";

        public const string PROP_NUMBER_OF_COLLECTIONS = "numberOfCollections";

        public const string PROP_FILE_VERSION = "fileVersion";

        public const string PROP_ADDED_TO_FOLDER = "addedToFolder";

        public const string PROP_ADDED_TO_FOLDER_BY = "addedToFolderBy";

        public const string PROP_SHARED_BY = "sharedBy";

        public const string PROP_SHARED_ON = "sharedOn";

        public const string PROP_DELETED_BY = "deletedBy";

        public const string PROP_DELETED_ON = "deletedOn";

        /// <summary>
        /// The stored string is "downloadInfo", which does not follow from the constant's name.
        /// </summary>
        public const string PROP_DOWNLOAD_VERSION = "downloadInfo";

        public const string PROP_ICON_NAME = "iconName";

        public const string PROP_FILE_EXTENSION = "fileExtension";

        public const string PROP_SHARE_PERMISSION = "sharePermission";

        /// <summary>
        /// These two values are capitalised, "View" and "Edit", unlike the lower-case visibility
        /// and access values around them.
        /// </summary>
        public const string PROP_SHARE_PERMISSION_VIEW = "View";

        public const string PROP_SHARE_PERMISSION_EDIT = "Edit";

        /// <summary>
        /// Same strings as PROP_COMMUNITY_TYPE_PUBLIC and PROP_COMMUNITY_TYPE_PRIVATE in the
        /// communities section. The shared and community values have no counterpart there.
        /// </summary>
        public const string PROP_VISIBILITY_PUBLIC = "public";

        public const string PROP_VISIBILITY_PRIVATE = "private";

        public const string PROP_VISIBILITY_SHARED = "shared";

        public const string PROP_VISIBILITY_COMMUNITY = "community";

        public const string PROP_IS_EXTERNAL = "isExternal";

        /// <summary>
        /// The value is "encrypted", without the "is" prefix that PROP_IS_EXTERNAL carries in
        /// "isExternal".
        /// </summary>
        public const string PROP_IS_CONTENT_ENCRYPTED = "encrypted";

        /// <summary>
        /// Access level values, each a distinct lower-case word. "contributor" repeats the value of
        /// PROP_CONTRIBUTOR.
        /// </summary>
        public const string PROP_ACCESS_READER = "reader";

        public const string PROP_ACCESS_CONTRIBUTOR = "contributor";

        public const string PROP_ACCESS_EDITOR = "editor";

        public const string PROP_ACCESS_MANAGER = "manager";

        public const string PROP_ACCESS = "access";

        /* <role>owner</role> */
        public const string PROP_ROLE = "role";

        public const string PROP_IS_FILED_IN_FOLDER = "isFiledInFolder";

        /// <summary>
        /// This and the next value are PascalCase, and the next one is "AllVisibleLibraries", which
        /// does not follow from its constant's name.
        /// </summary>
        public const string PROP_CALENDAR_LIBRARUES_ONLY = "CalendarLibrariesOnly";

        public const string PROP_NO_LIBRARUES_FILTER = "AllVisibleLibraries";

        public const string PROP_ORG_ID = "orgId";

        public const string PROP_ORG_NAME = "orgName";

        /// <summary>
        /// The value spells "folder" with a lower-case f, so a case-sensitive match must use
        /// "isNestedfolder" exactly.
        /// </summary>
        public const string PROP_IS_NESTED_FOLDER = "isNestedfolder";

        public const string PROP_NON_VISIBLE_FOLDERS = "nonVisibleFolders";

        public const string PROP_FOLDER_PATH = "folderPath";

        /*Transient property, used to store relevance score of a search result*/
        public const string PROP_RELEVANCE_SCORE = "relevanceScore";

        /* ------------------------------ Communities ------------------------------- */
        public const string PROP_NUMBER_OF_MEMBERS = "numberOfMembers";

        /*  <!-- Access level for the community.  The string, Restricted, can also be returned.  This is equivalent to Private.  -->
         <snx:communityType>public</snx:communityType> */
        public const string PROP_COMMUNITY_TYPE = "communityType";

        public const string PROP_MEMBERS_VIEW_URL = "membersViewUrl";

        public const string PROP_MEMBERS_URI = "membersUri";

        public const string PROP_DISCUSSION_FORUM_URI = "discussionForumUri";

        /// <summary>
        /// Community type values. "publicInviteOnly" is the only one not shared with the visibility
        /// values.
        /// </summary>
        public const string PROP_COMMUNITY_TYPE_PUBLIC = "public";

        public const string PROP_COMMUNITY_TYPE_PRIVATE = "private";

        public const string PROP_COMMUNITY_TYPE_PUBLIC_INVITE_ONLY = "publicInviteOnly";

        public const string PROP_COMMUNITY_ID = "communityId";

        public const string PROP_PARENT_COMMUNITY_URI = "parentCommunityUri";

        public const string PROP_LOGO = "logo";

        /// <summary>
        /// This and the next value equal "communityInviter" plus the Id and Name postfixes.
        /// </summary>
        public const string PROP_COMMUNITY_INVITER_ID = "communityInviterId";

        public const string PROP_COMMUNITY_INVITER_NAME = "communityInviterName";

        /// <summary>
        /// Ends in "Uri", while PROP_HTML_URL below ends in "Url" and is a different key.
        /// </summary>
        public const string PROP_HTML_FEED_URI = "htmlFeedUri";

        public const string PROP_HTML_URL = "htmlUrl";

        /* ------------------------------ Application ------------------------------- */

        public const string PROP_HIDE_ADD_COMMENT = "hideAddComment";

        /* news, status, action, reshare */
        public const string PROP_NEWS = "news";

        /* ------------------------------ Activities ------------------------------- */
        /* Used to filter out 'delete' activities from previous seedlist formats */
        public const string PROP_ACTIVITY_VERB = "activity.verb";

        /* Used for list entries of a activity seedlist to add service icon prefix (idre/news/status) */
        public const string PROP_ACTIVITY_OBJECT_OBJ_TYPE = "activity.object.object-type";

        public const string PROP_ACTIVITY_OBJECT_ID = "activity.object.id";

        /* Used to determine shares/reshares (target.obj-type=activity) */
        public const string PROP_ACTIVITY_TARGET_OBJ_TYPE = "activity.target.object-type";

        public const string PROP_ACTIVITY_TARGET_ID = "activity.target.id";


        
        /// <summary>
        /// Dotted like the activity keys above but with "main" inserted, so it never equals
        /// PROP_ACTIVITY_OBJECT_ID ("activity.object.id").
        /// </summary>
        public const string PROP_ACTIVITY_MAIN_OBJECT_ID = "activity.main.object.id";

        /* Used for a News-listType list entry to link to its corresponsing status seedlist entry (idre/news/status) */
        public const string PROP_ROLLUP_URL = "activity.rollup.url";

        /* Activity of a known format. Decide what activity of it is: status, file, community, comment, link (if none of these, then -> no cases) */
        public const string PROP_ROLLUP_ID = "activity.rollup.id";

        /* Used to define icon and possibility of commenting for activity entries (idre/news/status) */
        public const string ACTIVITY_OBJ_TYPE_STATUSUPDATE = "http://activitystrea.ms/schema/1.0/status";

        /// <summary>
        /// Like the status type above and the two verbs below, the value is a full URI, while the
        /// comment and note types below are bare words.
        /// </summary>
        public const string ACTIVITY_OBJ_TYPE_FILE = "http://activitystrea.ms/schema/1.0/file";

        public const string ACTIVITY_VERB_POST = "http://activitystrea.ms/schema/1.0/post";

        public const string ACTIVITY_VERB_UPDATE = "http://activitystrea.ms/schema/1.0/update";

        /// <summary>
        /// Same "comment" string as PROP_COMMENT in the comments section.
        /// </summary>
        public const string ACTIVITY_OBJ_TYPE_COMMENT = "comment";

        public const string ACTIVITY_OBJ_TYPE_NOTE = "note";

        /* ------------------------------ Feature Support ------------------------------- */
        public const string ACTIVITY_SUPPORT_MORE_DETAILS = "ACTIVITY_SUPPORT_MORE_DETAILS";

        /* ------------------------------ Comments ------------------------------- */
        public const string PROP_COMMENT_ENTRIES = "commentEntries";

        /* Produced from <thr:comment> */
        public const string PROP_COMMENT = "comment";

        /* <thr:comment xml:lang="en" schemeID="urn:ibm.com/sn/t/moderate" label="label.comment.locked.moderator" when="2011-11-17T18:49:07.96Z">This topc has been locked</thr:comment> */
        public const string PROP_LOCKED_ON = "lockedOn";

        /// <summary>
        /// Adding the Id and Name postfixes to "lockedBy" gives the values of the next two
        /// constants.
        /// </summary>
        public const string PROP_LOCKED_BY = "lockedBy";

        public const string PROP_LOCKED_BY_ID = "lockedById";

        public const string PROP_LOCKED_BY_NAME = "lockedByName";

        public const string PROP_USER = "user";

        public const string PROP_GROUP = "group";

        /// <summary>
        /// The third constant with the value "community", after PROP_LIBRARY_TYPE_COMMUNITY and
        /// PROP_VISIBILITY_COMMUNITY.
        /// </summary>
        public const string PROP_COMMUNITY = "community";

        public const string PROP_VIRTUAL = "virtual";

        /// <summary>
        /// These three hyphenated values are distinct from every other value in this class.
        /// </summary>
        public const string PROP_ALL_AUTHENTICATED_USERS = "all-authenticated-users";

        public const string PROP_ALL_SHARED_USERS = "all-shared-users";

        public const string PROP_ANONYMOUS_USER = "anonymous-user";

        public const string PROP_MODERATION_STATUS = "moderationStatus";

        public const string PROP_MODERATION_STATUS_PENDING = "pending";

        /* Used for "Add comment" dropdown context menu entry produced by social:flags/pending elements */
        public const string PROP_FLAG_REPORT_URL = "flagReportUrl";

        /* This indicates that the entry is an iListEntry. this is added as an anchor in the DOM */
        public const string PROP_ILISTENTRY = "ilistentry";

        /// <summary>
        /// From here to the end, each value is its constant's own name, so renaming a constant does
        /// not change the string it holds.
        /// </summary>
        public const string PROP_SORTABLE_NAME = "PROP_SORTABLE_NAME";

        public const string PROP_IGNORE_COMPARE_CHILDREN_TYPE = "PROP_IGNORE_COMPARE_CHILDREN_TYPE";

        /* Used by models to filter the network (e.g. ActivityNodeManager) */
        public const string PROP_ACTIVITY_FILTER_TYPES = "PROP_ACTIVITY_FILTER_TYPES";

        public const string PROP_SUPPORT_RECOMMENDATION_ACTION = "PROP_SUPPORT_RECOMMENDATION_ACTION";

        /* ractivity.setIsRecommendedByCurrentUser */
        public const string PROP_IS_RECOMMENDED_BY_CURRENT_USER = "PROP_IS_RECOMMENDED_BY_CURRENT_USER";

        public const string PROP_ALTERNATIVE_LAYOUT = "PROP_ALTERNATIVE_LAYOUT";

        public const string PROP_NO_IMAGE_LAYOUT = "PROP_NO_IMAGE_LAYOUT";

        /* For "ActivityNodeLayout", and "MembershipNodeLayout", for taking the author name from 'authorName' property to prepend to the inner html */
        public const string PROP_SHOULD_PREPEND_AUTHOR_NAME = "PROP_SHOULD_PREPEND_AUTHOR_NAME";

        /* Actions for NATIVE actions (see iAbstractEntryFramework.cs) */
        /* 'Create Sharepoint files in wiki' */
        public const string PROP_PAGE_DESCRIPTORS = "PROP_PAGE_DESCRIPTORS";

        /* FOR updating canEdit values in custom carousel content library layout */
        public const string PROP_CREATOR_ID = "PROP_CREATOR_ID";

        /// <summary>
        /// Distinct from PROP_POSTFIX_EMAIL ("Email") and from camelCase keys such as
        /// "authorEmail".
        /// </summary>
        public const string PROP_EMAIL = "PROP_EMAIL";

        public const string PROP_CONTENTSITE = "PROP_CONTENTSITE";
    }
}
