using System;

using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// A folder node that also exposes its properties through IPropertiesBase; the library
    /// interfaces in this file return and accept it for navigation, views and approval.
    /// </summary>
    public interface Folder : ContentNode, IPropertiesBase
    {
        String getTitle();
        /// <summary>
        /// Returned as object rather than DateTime, so callers must check the runtime type before
        /// converting.
        /// </summary>
        object getCreated();
        string getCreatedBy();
        string getModifiedBy();
        UserInfo getCreatedByInfo();
        object getModified();
        UserInfo getModifiedByInfo();

        /// <summary>
        /// Same parameters as LibraryView.getLastModifications, with this folder as the location:
        /// maxNum must be positive, an empty token asks for the full initial state, and a
        /// rangeInDays of zero or less applies no limit.
        /// </summary>
        ListModifications getLastModifications(int maxNum, String token, int rangeInDays, bool recursive);

        Document getDocument(String docName);
        /// <summary>
        /// Turns a proposed name into one the server accepts; callers should pass the result, not
        /// the raw input, to the create methods.
        /// </summary>
        String createLegalName(String name);
        /// <summary>
        /// Folder names get their own method, so the rules for folders may differ from those for
        /// documents.
        /// </summary>
        String createLegalFolderName(String name);

        Folder getSubFolder(String folderName);
        Folder getRefreshedFolder();

        ContentNode getContentNode(String nodeName);
        /// <summary>
        /// Plural result: one name may match several nodes, and checkUploadConflicts asks that
        /// those clashing with an upload be included.
        /// </summary>
        ContentNode[] getContentNodes(String nodeName, bool checkUploadConflicts);

        /// <summary>
        /// createOptions is a property bag, so unset options fall back to what the implementation
        /// defines.
        /// </summary>
        Folder createFolder(String folderName, ContentType contentType, IPropertiesBase createOptions);
        Document createDocumentLink(String docLinkName, String linkDescription, String linkUrl, String parentPath, ContentType contentType);

        ApprovalStatus getApprovalStatus();
        string getApprovalComments();
        /// <summary>
        /// Returns whether the status change was applied; the comment goes with the approve or
        /// reject decision.
        /// </summary>
        bool approveReject(ApprovalStatus approveStatus, string comment);


        RatedSocialData getRatedSocialData();

        /// <summary>
        /// refresh selects whether cached children may be reused, and monitor receives progress
        /// while the server is queried.
        /// </summary>
        ContentChanges getChildren(com.daltedor.social.QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor);
        
        ContentType[] getAllowedContentTypes(ContentTaskProgress monitor);
    };

    /// <summary>
    /// The outcome for one node in a batch operation; getErrorMessage is relevant when isSuccess is
    /// false.
    /// </summary>
    public interface OperationResult
    {
        ContentNode getContentNode();
        string getErrorMessage();
        bool isSuccess();
    };

    /// <summary>
    /// String keys for activity direction; the values are compared as literal text, so renaming one
    /// changes the protocol.
    /// </summary>
    public static class PredefinedActivities
    {
        public const String From = "From";
        public const String None = "None";
        public const String To = "To";
    }

    /// <summary>
    /// Key and known values of the Provider meta property, which tell which kind of server a node
    /// came from.
    /// </summary>
    public static class PredefinedMetaProperties
    {
        public const String Provider = "Provider";
        public const String SharePointProviderName = "SharePoint";
        public const String QuickrProviderName = "Quickr";
        public const String LotusConnectionsProviderName = "LotusConnections";
        public const String IsSocial = "IsSocial";
    }

    /// <summary>
    /// the rating information of a node
    /// </summary>
    /// <remarks></remarks>
    public interface RatedSocialData
    {
        /// <summary>
        /// the method gets the average rating of the node
        /// </summary>
        /// <returns>the average rating</returns>
        /// <remarks></remarks>
        double getAverageRating();

        /// <summary>
        /// the method gets the rating given by the current user
        /// </summary>
        /// <returns>the personal rating</returns>
        /// <remarks></remarks>
        int getPersonalRating();

        /// <summary>
        /// the method sets the rating of the current user
        /// </summary>
        /// <param name="rating">the rating to set</param>
        /// <remarks></remarks>
        void setPersonalRating(int rating);

        /// <summary>
        /// the method gets the url for accessing the rated node
        /// </summary>
        /// <returns>the access url</returns>
        /// <remarks></remarks>
        string getAccessUrl();
    }

    /// <summary>
    /// Describes a retention or sensitivity label applied to content, including record-label locks
    /// on edit and delete.
    /// </summary>
    public interface ILabel
    {
        /**
         * Get description for the label.
         *
         * @return the description of this bundle.
         */
        string getDescription();

        /**
         * Get the ID of this label.
         *
         * @return the ID.
         */
        string getId();

        /**
         * Get the label values - e.g. "Sensitive, Legal".
         *
         * @return the display text.
         */
        string getDisplayText();

        /**
         * Is this a record label?
         *
         * @return <code>true</code> if this is a record label; <code>false</code> otherwise.
         */
        bool isRecordLabel();

        /**
         * The retention period for a record label in days.
         */
        int retentionPeriodInDays();

        /**
         * Do we block edit for a META-record?
         *
         * @return <code>true</code> if editing a META record should be blocked; </code>false</code> otherwise;
         */
        bool blockEdit();

        /**
         * Do we block deletion for a META-record?
         *
         * @return <code>true</code> if deleting a META record should be blocked; </code>false</code> otherwise;
         */
        bool blockDelete();

        /**
         * x10 - is tag superlock on?
         */
        bool isTagSuperLock();
    }

    /// <summary>
    /// A group or site the user belongs to, as returned by UserProfileManager.GetUserMemberships.
    /// </summary>
    public interface IMembership
    {
        String getName();

        String getUrl();
    }

    /// <summary>
    /// the interface implements all the metricsmanager of any document library  
    /// 
    /// </summary>
    /// <remarks></remarks>
    public interface IMetricsManager
    {
        /// <summary>
        /// the method retreives the documents metrics for the document
        /// </summary>
        /// <param name="doc">the doc</param>
        /// <remarks></remarks>
        void postDocumentMetrics(Document doc);
        /// <summary>
        /// the method retreives the document metrics for the folder
        /// </summary>
        /// <param name="folder">the folder</param>
        /// <remarks></remarks>
        void postFolderMetrics(Folder folder);
    }

    /**
    * Simpler abstraction of a ContentSite's definition.
    */
    public interface ISiteConfigData
    {

        /**
         * @return site URL
         */
        String getUrl();

        /**
        * @return site Title
        */
        String getTitle();

        /**
         * @return authentication type for the site
         */
        AuthenticationType getAuthenticationType();
    }

    /**
     * Special case of IPropertiesBase with known values of property names.
     */
    public interface LibraryView : IPropertiesBase
    {

        /**
         * Gets the id of the specific library viewd
         *
         * @return id of the view name.
         */
        String getId();

        /**
         * @return a human-readable description of the view.
         */
        String getDisplayName();

        /**
         * @return a set of visible fields for this view.
         */
        FieldDefinition[] getVisibleFields();

        /**
         * Get an URL usable for accessing a view on a given node
         * @param node content node for which an URL is needed.
         * @return URL in which the view can be accessed.
         */
        String getAccessUrl(Folder node);

        /**
         * @param location location to be tested.
         * @return true if that view is supported in the given node.
         */
        bool isCompatibleWith(Folder location);


        /**
        * Checks if the queryFilter part of this view is the same as for the given view.
        * Since we don't have any re-implementation of CAML query this is best effort check only.
        * @param other a command for comparison.
        * @return true if they contain the same query part.
        */
        bool hasSameQuery(LibraryView other, bool queryFilterOnly);

        /**
        * Gets the order by fields of the view (if existing).
        * @return ordered array of OrderBy fields (or null if none).
        */
        SortingField[] getOrderByFields();

        /**
     * Returns the group by specification of this view (or null if there is not).
     * @return the specification object or null.
     */
        GroupByInfo getGroupByInfo();

        /**
     * Creates a new view combining the filter with this one.
     */
        LibraryView applyFilter(LibraryViewFilter filter);


        /**
     * Get a list of last modifications as selected by the view.
     * @param maxNum Maximal number of modifications to get. Must be positive.
     * @param token empty for initial query (returning full information), or
     *      non-empty token returned by this call (to obtain incremental updates).
     * @param rangeInDays range in days to query the changes for. If 0 or negative - no limitation applied.
     * @return commands to be processed.
     */
        ListModifications getLastModifications(Folder folder, int maxNum, String token, int rangeInDays, bool recursive);

        /**
     * Get a list of changes to the given location, based on the view's configuration.
     * Note that for backward compatibility with previous implementations, the location must be the one originally
     * used to obtain the view object.
     * @param token empty for initial query (returning full information), or
     *      non-empty token returned by this call (to obtain incremental updates).
     * @return commands to be processed.
     */
        ContentChanges getChanges(Folder parent, String token, string[] invalidatedIds, ChangeRefreshType refresh, com.daltedor.social.QueryArguments args);
    }

    /**
     * This is non-WS implementation-specific static interface for dealing with LibraryView objects.
     * The operations are constructing the object out of various inputs.
     */
    public interface LibraryViewFactory
    {

        /**
     * Gets the underlying content library
     * @return
     */
        ContentLibrary getLibrary();

        /**
     * Gets a tags content provider for the underlying library.
     * @return
     */
        ITermsProvider getTagsProvider();

        /**
     * Gets a preset of list of views for this library.
     * @return list of views supported by this library
     */
        LibraryView[] getViews();

        /**
         * Returns a view objects which has (implicitly) null list of visibile fields. This is a convenience
         * method for returning an equivalent value of null should the view request not to be performed,
         * e.g. when following multiple settings which will eventually end with disabling the view.
         *
         * @return the default view (e.g. everything). Should never return null.
         */
        LibraryView getNoView();

        /**
         * Gets the search view equivalent of null query.
         * @return
         */
        LibraryView getSearchView();

        /**
     * Creates a library view showing all the documents recursively everywhere in the library.
     * @param root
     * @return
     */
        LibraryView createRecursiveView(ContentNode root, bool useGroupBy);

        /// <summary>
        /// the view of the docuemnts that checked out to the user
        /// </summary>
        /// <returns></returns>
        LibraryView getMyCheckedOutItemsView();


        /// <summary>
        /// Creates a view which shows the top items modified or created recently.
        /// The sort is on creation or modification date, so the input view must
        /// be recursive to have a good result.
        /// </summary>
        /// <param name="src">source recursive view (can be create by createRecursiveView).</param>
        /// <param name="cnt">number of items to view</param>
        /// <returns>new view, based on the source one</returns>
        /// <remarks></remarks>
        LibraryView createRecentItemsView(LibraryView src, int cnt);

        /// <summary>
        /// Creates a view from a base one, ordered by a specific sorting element. If the sort is on
        /// non-field meta-info, the resulting view will be using client-side ordering, which is not
        /// recommended for very big sets.
        /// </summary>
        /// <param name="orderBy">order by element - describing the sort criteria</param>
        /// <param name="clientSide">true to force client-side sorting. Otherwise it will be server side only if sensible.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        LibraryView createOrderByView(SortingField orderBy, bool clientSide);

        /// <summary>
        /// Derives a view showing exactly the given fields, in the same way the other create
        /// methods derive views.
        /// </summary>
        LibraryView createVisibleFieldsView(FieldDefinition[] fields);

        /// <summary>
        /// Adds the given nodes to what the view shows at location, even when the base query would
        /// not return them.
        /// </summary>
        LibraryView createAdditionalItemsView(Folder location, ContentNode[] nodes);

        /// <summary>
        /// Creates a view which shows all the items given. If the item does not
        /// belong to the library, the view will be empty (null).
        /// </summary>
        /// <param name="query">the query</param>
        /// <param name="_field">the fielddefinition</param>
        /// <param name="value">the value</param>
        /// <param name="op">the camel operator</param>
        /// <returns>the library view</returns>
        /// <remarks></remarks>
        LibraryView createQueryView(String displayName, String query);
        /// <summary>
        /// Builds a single-clause filter, field op value; the overload below also gives the view a
        /// display name.
        /// </summary>
        LibraryView createQueryView(FieldDefinition field, Object value, CamlOperator op);
        /// <summary>
        /// Same query as the overload above, shown under displayName.
        /// </summary>
        LibraryView createQueryView(String displayName, FieldDefinition field, Object value, CamlOperator op);

        /// <summary>
        /// Combine two library views into one.
        /// </summary>
        /// <param name="overridingView">this view is overriding the base</param>
        /// <param name="baseView">the base view used when overriding view doesn't have particular property set</param>
        /// <param name="predicate">the camel logical operator</param>
        /// <returns>the combined view.</returns>
        /// <remarks></remarks>
        LibraryView combineViews(LibraryView overridingView, LibraryView baseView, CamlLogicalOperator predicate);

        /// <summary>
        /// Creates a search view based on free text query. The query part is implicitly Query=text.
        /// Other parameters can be added using the applyView method.
        /// </summary>
        /// <param name="queryLibrary">the search</param>
        /// <returns>the view</returns>
        /// <remarks></remarks>
        LibraryView createSearchView(QueryLibrary queryLibrary);

        /// <summary>
        /// Get the default view supported by the server, which is used for the given content node, It may correspond to an empty filter,
        /// or various specific settings.
        /// </summary>
        /// <param name="location">the node to be shown. The view will not show outside this node.</param>
        /// <returns>default view for this node.</returns>
        /// <remarks></remarks>
        LibraryView getDefaultView(Folder location);

        /// <summary>
        /// Gets a view by its id. Note that is just a convenience wrapping for performance's sake, and doesn't
        /// guarantee presence or validity after refreshes on the server-side.
        /// </summary>
        /// <param name="viewId">the view</param>
        /// <returns>some view, which may be placeholder in case of failure.</returns>
        /// <remarks></remarks>
        LibraryView getView(String viewId);

        /// <summary>
        /// Creates a personal/public server view based on a base view adding a displayname.
        /// </summary>
        /// <param name="view">the view</param>
        /// <param name="displayName">a name which will guarantee to be unique (and fixed) for the new view.</param>
        /// <param name="isPersonal">the bool parameter</param>
        /// <returns>a new view which is configured for future queries by the calling user</returns>
        /// <exception cref="NotSupportedException">If the operation is not</exception>
        /// <remarks></remarks>
        LibraryView createServerView(LibraryView baseView, String displayName, bool isPersonal);

        /// <summary>
        /// Deletes a view from server. The view must be first requeried using getViews()
        /// </summary>
        /// <param name="view"></param>
        /// <remarks></remarks>
        void deleteServerView(LibraryView view);    
        
    }

    /// <summary>
    /// Internal test hook for building a view restricted to a single content type id.
    /// </summary>
    interface LibraryViewFactory4Test : LibraryViewFactory
    {
        LibraryView createContentTypeView(String name, string ctId);
    }

    /**
     * Actually abstracts an object which can test whether the specific library view belongs
     * to some range of views, e.g. custom views or views of specific content types.
     */
    public interface LibraryViewFilter
    {
        /// <summary>
        /// it checks the view the is it filttered
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        bool isFilteredIn(LibraryView view);
    }

    /// <summary>
    /// the recurrence pattern interface
    /// </summary>
    /// <remarks></remarks>
    public enum RecurrencePattern
    {
        DAILY,
        WEEKLY,
        MONTHLY,
        YEARLY
    }

    /// <summary>
    /// the interface for the recurrentdata
    /// </summary>
    /// <remarks></remarks>
    public interface RecurrentData
    {
        /// <summary>
        /// Chooses which of the getters below apply: days in week for WEEKLY, day in month for
        /// MONTHLY, month in year for YEARLY.
        /// </summary>
        RecurrencePattern getPattern();
        /// <summary>
        /// The expander turns this rule into concrete occurrences of the given calendar item.
        /// </summary>
        com.daltedor.contentlibrary.sharepoint.calendar.CalenarItemExpander getExpander(CalendarItem item);
        int getFrequencey();
        /// <summary>
        /// Seven flags, one per weekday; read together with getFirstDayOfWeek.
        /// </summary>
        bool[] getDaysInWeek();
        int getDayInMonth();
        int getMonthInYear();
        bool isOnWeekDays();
        bool isOnWeekend();
        bool isOnEveryDay();
        DayOfWeek getFirstDayOfWeek();
        /// <summary>
        /// Applies when getStopMethod is NUM_INSTANCES_LIMIT, while getEndDate applies for
        /// END_TIME.
        /// </summary>
        int getNumberOfInstances();
        DateTime getEndDate();
        StopRecurrentMethod getStopMethod();
        /// <summary>
        /// Used for rules of the form "nth weekday of the month".
        /// </summary>
        DayIndexPattern getNthPattern();
        String getDescription();
    }

    /// <summary>
    /// the interface for recyclebinlocation
    /// </summary>
    /// <remarks></remarks>
    public interface RecycleBinLocation
    {
        /// <summary>
        /// Emptying the bin removes its items permanently, so restoreItems cannot bring them back
        /// afterwards.
        /// </summary>
        void emptyBin();
        void restoreItems(ContentNode[] nodes, ContentTaskProgress prog);
    }

    /// <summary>
    /// this interfaces can get the sitecredentials and client certificare id
    /// </summary>
    /// <remarks></remarks>
    public interface SiteCredentials
    {
        /// <summary>
        /// Resolves credentials for one URI and authentication type, so different sites may use
        /// different accounts.
        /// </summary>
        SiteNetworkCredential getCredential(String uri, String authType);
        String getClientCertificateId();
    }

    /// <summary>
    /// the interface can get the sitecredental and get the address
    /// </summary>
    /// <remarks></remarks>
    public interface SiteWebProxyData
    {
        /// <summary>
        /// Proxy settings: address plus credentials to authenticate to the proxy itself.
        /// </summary>
        SiteCredentials getCredentials();
        String getAddress();
    }

    /// <summary>
    /// the stopping method types
    /// </summary>
    /// <remarks></remarks>
    public enum StopRecurrentMethod
    {
        /// <summary>
        /// END_TIME pairs with getEndDate and NUM_INSTANCES_LIMIT with getNumberOfInstances;
        /// REPEAT_FOREVER uses neither.
        /// </summary>
        END_TIME,
        NUM_INSTANCES_LIMIT,
        REPEAT_FOREVER
    }

    /// <summary>
    /// the interface validate the timezone equality
    /// </summary>
    /// <remarks></remarks>
    public interface TimeZoneRule
    {
        /// <summary>
        /// Biases are offsets in minutes from UTC, as in the Windows time-zone model; daylight time
        /// adds getAdditionalDaylightBias to the standard bias.
        /// </summary>
        int getStandardBias();
        int getAdditionalDaylightBias();
        /// <summary>
        /// The date on which standard time begins; the daylight rule below gives the date daylight
        /// time begins.
        /// </summary>
        DateTransitionRule getStandartTimeTransitionRule();
        DateTransitionRule getDaylightTimeTransitionRule();
    }

    /**
* Site-wide profile interface - homomorphic to SharePoint User Profile.
*/
    public interface UserProfile : com.daltedor.social.IListEntry, UserProperties
    {
        string getAboutMe();
        String getAccountName();
        String getDepartment();
        String getDisplayName();
        String getFirstName();
        String getInterests();
        String getJobTitle();
        /// <summary>
        /// Multi-valued properties are joined with separator; defaultValue is returned when the
        /// property is absent.
        /// </summary>
        String getJoinedProperty(String name, String separator, String defaultValue);
        String getLastName();
        String getMobilePhone();
        String getOffice();
        String getPersonalSpace();
        String getPictureURL();
        String getProfileURL();
        /// <summary>
        /// Returns defaultValue when the property is missing instead of null.
        /// </summary>
        String getProperty(String name, String defaultValue);
        String getResponsibilities();
        String getSipAddress();
        String getSkills();
        /// <summary>
        /// The site that hosts this profile's social data, which may not be the site of the library
        /// being browsed.
        /// </summary>
        ContentSite getSocialServerSite();
        String getWorkEmail();
        String getWorkPhone();

        /// <summary>
        /// Loads the full profile from the server; the getters above may hold partial data until
        /// this is called.
        /// </summary>
        void resolve();
    }

    /**
* User profiles management interface (mostly homomorphic to SharePoint User Profile Service). Every non-static method
* is meant to be performed in the context of a current user, so no caching is attached to the object (except for
* intrinsic values), where every call is invoking a remote operation.
*/
    public interface UserProfileManager
    {

        /**
* Gets a user profile (if exists in the social server) for the given account name.
* @param accountName
* @return a profile or null if doesn't exist.
*/
        UserProfile getUserProfileByName(String accountName);

        /**
         * Gets a user profile (if exists in the social server) for the given email.
         * @param email
         * @return a profile or null if doesn't exist.
         */
        UserProfile getUserProfileByEmail(string email);

        /**
         * Gets a list of memberships of a user.
         * @param fullAccountName
         * @return
         */
        IMembership[] GetUserMemberships(String fullAccountName);

        /**
* Gets the plain meta-data field from the user profile.
* @param name the name of the profile property - common ones begin with PROP_PROFILE_ constants.
* @param accountName the account name to get the property for.
* @return value if the property exists either in cache or on a server, or null if not. If the value is of different type, it is converted to String as needed.
*/
        String getStringProperty(String name, String propName);

        /**
* Sets a user profile specified using current date format
* @param name the name of the profile property - common ones begin with PROP_PROFILE_ constants.
* @param value property value
*/
        void setUserProperty(String propName, Object value);

        /**
         * Gets a user profile specified using current date format
         * @param name the name of the profile property - common ones begin with PROP_PROFILE_ constants.
         * @return property value
         */
        Object getUserProperty(String propName);

        /**
         * Gets a user's colleagues.
         * @return array with logins of all colleagues of the current user.
         */
        UserProperties[] getColleagues();

        /**
         * Gets current user profile.
         *
         * @return User's profile
         */
        UserProfile getCurrentUser();

        /**
         * Creates colleague and stores in profile
         */
        UserProperties addColleague(string colleagueAccountName, string group, int privacy, bool isInWorkGroup);

        /**
         * Invites colleague by sending a message.
         *
         * @param colleague
         *            user to invite.
         * @param inviteMessage
         *            invite's message.
         */
        UserProperties inviteColleague(UserProfile2 profile, String inviteMessage);

        /**
         * Accept invitation on colleague.
         *
         * @param colleague
         *            invitation on colleague account
         */
        UserProperties acceptInvitation(UserProperties colleague);

        /**
         * Removes a colleague from the current user's colleagues list.
         * @param colleague
         */
        void removeColleague(UserProperties colleague);

        /**
         * Gets colleagues groups collection.
         */
        String[] getColleaguesGroups();

        /**
         * Gets all URL links of user.
         *
         * @param accountName
         *            account name (login)
         * @return
         */
        ContentLink[] getUserLinks(String accountName);

        /**
         * Removes a link from the current user's links list.
         * @param link link to remove
         */
        void removeLink(String accountName, int id);

        /**
         * Updates an existing link or a adds new one (if it had no ID set).
         *
         * @param link
         *            link to post to a server.
         * @return in case of new link - returning the new link with updated ID.
         */
        ContentLink updateOrAddLink(String accountName, ContentLink link);

        /**
         * Update server with multiple changes. This operation will be probably more
         * efficient in some cases since only one request to the server is posted.
         * <p/>
         * The method can be used as a batch update on the server-side, since it
         * allows both removal or update.
         *
         * @param removed
         *            array of links to remove.
         * @param changed
         *            array of new/changed links.
         */
        void updateServerWithLinks(String accountName, ContentLink[] changed, String[] removed);
    }

    /// <summary>
    /// Common accessors shared by profiles and colleague entries.
    /// </summary>
    public interface UserProperties
    {
        /// <summary>
        /// Ordering key for colleague lists.
        /// </summary>
        int getPriority();
        UserProperty getUserProperty(String name);
        string getMetaProperty(String name);
        Object getCreationTime();
    }
}
