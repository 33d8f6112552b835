/*
 * Turns activity feeds read from the SharePoint site's ng services into sidebar activity items,
 * and supplies the activity types, filter answers and status-message text for them.
 * getActivityFeed maps an account name to a user id through a cached profile lookup, reads the
 * Atom activity feed and tags each entry's activity type with NEWS_GATOR_ACTIVITYTYPE_PREFIX.
 * createFeedItemView, isActivityTypeInFilter and addStatusMessagesAsText later strip that prefix
 * again and resolve the rest to an NGActivityType. Every public entry point first checks
 * isEnabled, and init must run before createFeedItemView so that the shared HtmlFeedParser exists.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.feed;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using com.daltedor.utils;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;
using java.lang;
using java.util;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.extensions;
using Boolean = System.Boolean;
using String = System.String;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
        public class NewsGatorActivitiesProvider : NewsActivitiesProviderBase, IStatusMessageProvider
        {
            /// <summary>
            /// Used only by init to report a failure to build the parser.
            /// </summary>
            private static readonly Logger Log = Logger.getLogger(typeof(NewsGatorActivitiesProvider).FullName);

            /// <summary>
            /// Marks activity types produced by this provider. getActivityFeed adds it to each
            /// entry, and getActivityTypeNoPrefix removes it, so a type such as "Wiki" travels as
            /// "NewsGatorActivityType_Wiki".
            /// </summary>
            private const String NEWS_GATOR_ACTIVITYTYPE_PREFIX = "NewsGatorActivityType_";

            /// <summary>
            /// Names of the detailed types shown to users only through the single ProfileUpdates
            /// filter entry, not as entries of their own.
            /// </summary>
            private readonly List _profileUpdateFilters;

            /// <summary>
            /// Names of the two social-tagging types that are shown only through the single Tagging
            /// filter entry.
            /// </summary>
            private readonly List _taggingFilters;

            /// <summary>
            /// Read from the social configuration once, in the constructor. A configuration change
            /// only takes effect in a new instance.
            /// </summary>
            private readonly bool _newsGatorEnabled;

            /// <summary>
            /// Created in init and shared by all calls to createFeedItemView, which replaces its
            /// link-type resolver before each parse.
            /// </summary>
            private HtmlFeedParser _parser;

            /// <summary>
            /// Caches account name to user id, filled only when a profile lookup succeeds. Nothing
            /// in this class removes entries, so a failed lookup is simply retried on the next
            /// request.
            /// </summary>
            private java.util.Map _ngUserIDs;

            /// <summary>
            /// Requires a social site, the configuration flag, and a social server type of exactly
            /// "SharePoint". When it is false, every public method returns null, None, or nothing.
            /// </summary>
            private bool isEnabled()
            {
                if (socialSite == null)
                    return false;
                if (_newsGatorEnabled && "SharePoint".Equals(UserProfileHelper.getSocialServerType()))
                    return true;
                return false;
            }

            /// <summary>
            /// Returns the activity type with its prefix removed, for example
            /// "NewsGatorActivityType_Wiki" gives "Wiki". It returns null for null, empty or
            /// unprefixed input, so types from other providers are ignored.
            /// </summary>
            private String getActivityTypeNoPrefix(String activityTypeWithPrefix)
            {
                if (JTextUtil.IsNullOrEmpty(activityTypeWithPrefix) || !activityTypeWithPrefix.StartsWith(NEWS_GATOR_ACTIVITYTYPE_PREFIX))
                {
                    return null;
                }
                return activityTypeWithPrefix.Substring(NEWS_GATOR_ACTIVITYTYPE_PREFIX.Length);
            }

            /// <summary>
            /// Builds a view only for prefixed types that resolve to a known NGActivityType other
            /// than None, and returns null for anything else. The summary HTML is parsed into a
            /// template string and a list of activity parameters that the parser appends to.
            /// </summary>
            public override IFeedItemView createFeedItemView(IFeedItem item)
            {
                if (!isEnabled()) return null;
                String actTypeStr = item.getPropertyStringValue(AtomManager.ActivityType);


                String activityTypeNoPrefix = getActivityTypeNoPrefix(actTypeStr);
                if (activityTypeNoPrefix == null)
                    return null;

                NGActivityType ngActivityType = NGActivityType.tryGetValue(activityTypeNoPrefix);
                if (ngActivityType == NGActivityType.None)
                {
                    return null;
                }

                // The resolver is set on the shared parser just before parse, so each parse uses
                // the activity type of the current item.
                this._parser.setLinkTypeResolver(new NGLinkTypeResolver(activityTypeNoPrefix));
                String summary = item.getPropertyStringValue(AtomManager.Summary);
                ArrayList activityParams = new ArrayList();

                String templateString = this._parser.parse(summary, activityParams, item);

                // The parameter list is copied into a typed IActivityParam array. The icon comes
                // from the resolved type, and the view keeps the prefixed type string.
                return new SimpleFeedItemView(actTypeStr, templateString, (IActivityParam[])(object[])((java.util.List)activityParams).toArray(new IActivityParam[0]), ngActivityType.getIconName());
            }

            /// <summary>
            /// The filter lists hold enum names rather than values, because lookups compare against
            /// strings that have already had the prefix removed.
            /// </summary>
            public NewsGatorActivitiesProvider()
            {
                this._ngUserIDs = (java.util.Map)new HashMap(10);
                // Sets PROV_PERSIST to true in the provider properties inherited from the base
                // class.
                provProps.setProperty("PROV_PERSIST", (object)java.lang.Boolean.valueOf(true));

                this._profileUpdateFilters = java.util.Arrays.asList(new System.String[]
		{
			NGActivityType.SharingInterests.name(),
			NGActivityType.TitleChange.name(),
			NGActivityType.ManagerChange.name(),
			NGActivityType.NewMembership.name(),
			NGActivityType.Birthday_Reminder.name(),
			NGActivityType.Birthday_Today.name(),
			NGActivityType.WorkplaceAnniversary_Reminder.name(),
			NGActivityType.WorkplaceAnniversary_Today.name(),
			NGActivityType.ProfilePropertyChange.name()
		});

                this._taggingFilters = java.util.Arrays.asList(new System.String[]
		{
			NGActivityType.SocialTaggingByColleague.name(),
			NGActivityType.SocialTaggingByAnyone.name()
		});
                this._newsGatorEnabled = SocialConfiguration.getSocialConfiguration().getShowNewsGator();
            }

            /// <summary>
            /// The base initialisation runs first because the parser is built from base.socialSite.
            /// A failure is only logged, which leaves _parser null for later calls.
            /// </summary>
            public override void init(IProperties initProps)
            {
                base.init(initProps);
                try
                {
                    this._parser = new HtmlFeedParser(base.socialSite, null);
                }
                catch (System.Exception exception)
                {
                    Log.log(Level.SEVERE, "", exception);
                }
            }

            /// <summary>
            /// tIdx is a one-element array so the caller's counter moves forward. For example, "Hi
            /// " with tIdx {0} returns "Hi {0}" and leaves tIdx as {1}.
            /// </summary>
            private String addToTemplate(String templateText, int[] tIdx)
            {
                templateText = new StringBuilder(templateText).append("{").append(tIdx[0]).append("}").toString();
                tIdx[0] = tIdx[0] + 1;
                return templateText;
            }

            /// <summary>
            /// Works in two phases. With an account name, it first finds that user's id, then reads
            /// the user-specific feed. With a null account name, it reads the general feed and
            /// passes the items to ExcludeOwnActivitiesPredicate. If an account is given but no id
            /// is found, or the site provides no feed manager, the result wraps an empty list.
            /// </summary>
            public override ActivityProviderResult getActivityFeed(FeedGetParams getPrms, PageArguments pageArgs, String accountName)
            {
                if (!isEnabled()) return null;
                WrappedList wrappedList = new WrappedList();
                // The cast assumes socialSite is a ContentNode. Its URL is the base for both
                // service calls.
                String url = ((com.daltedor.contentlibrary.ContentNode)this.socialSite).getUrl();
                IFeedManagerProvider feedManagerProvider = null;
                if (this.socialSite is IFeedManagerProvider)
                {
                    feedManagerProvider = (IFeedManagerProvider)this.socialSite;
                }
                String userID = null;
                if (accountName != null)
                {
                    userID = (String)this._ngUserIDs.get(accountName);
                    if (userID == null && feedManagerProvider != null)
                    {
                        IFeedManager feedManager = feedManagerProvider.getFeedManager();
                        // The namespace and entry XPath must be set before readXmlFeed, so that
                        // each ng:User element becomes one feed item.
                        feedManager.addNamespace("ng", "uri://newsgator.com/social");
                        feedManager.setEntriesXPath("//ng:User");
                        // The account name is escaped as a query value, for example a\b becomes
                        // a%5Cb.
                        String uri = new StringBuilder(url).append("/_vti_bin/ng/userprofile.svc/?useraccount=").append(System.Uri.EscapeDataString(accountName)).toString();
                        IFeedItem[] src = feedManager.readXmlFeed(uri);
                        // Only a single matching user is accepted. Zero or several results leave
                        // userID null, so the feed is not read.
                        if (src.Length == 1)
                            if ((userID = src[0].getPropertyStringValue("userid")) != null)
                            {
                                this._ngUserIDs.put(accountName, userID);
                            }
                    }
                }
                if (accountName == null || userID != null)
                    if (feedManagerProvider != null)
                    {
                        IFeedManager feedManager = feedManagerProvider.getFeedManager();
                        // The same feed manager is set up again for Atom before the activity feed
                        // is read. Otherwise the ng:User XPath from the first phase could still
                        // apply.
                        feedManager.addNamespace("atom", "http://www.w3.org/2005/Atom");
                        feedManager.setEntriesXPath("//atom:entry");
                        // For a resolved id of 42, this appends "42/" to the site URL followed by
                        // /my/_vti_bin/ng/activityfeed.svc/. With no account name, nothing is
                        // appended.
                        String uri = new StringBuilder(url).append("/my/_vti_bin/ng/activityfeed.svc/").append(accountName == null ? "" : new StringBuilder(userID).append("/").toString()).toString();
                        ArrayList arrayList = new ArrayList(20);
                        arrayList.addAll(java.util.Arrays.asList(feedManager.readXmlFeed(uri)));
                        if (accountName == null)
                        {
                            JColl.filter((java.lang.Iterable)arrayList, new ExcludeOwnActivitiesPredicate(this));
                        }
                        Iterator iterator = arrayList.iterator();
                        while (iterator.hasNext())
                        {
                            IFeedItem feedItem = (IFeedItem)iterator.next();
                            // Each item gets the prefix before its id is checked, including the
                            // items that the continue below skips.
                            feedItem.setPropertyValue(AtomManager.ActivityType, (object)(NEWS_GATOR_ACTIVITYTYPE_PREFIX + feedItem.getPropertyStringValue(AtomManager.ActivityType)));
                            String idStr = feedItem.getPropertyStringValue(AtomManager.Id);
                            try
                            {
                                // An id that parses as a long is kept as it is. Only a non-numeric
                                // id reaches the replacement below, so "123" stays and "abc"
                                // becomes "96354", the Java string hash of "abc".
                                Long.parseLong(idStr);
                                continue;
                            }
                            catch (System.Exception) 
                            { }
                            if (idStr != null)
                            {
                                feedItem.setPropertyValue(AtomManager.Id, (object)Integer.toString(java.lang.String.instancehelper_hashCode(idStr)));
                            }
                        }
                        // Items are copied into the wrapped list only after their type and id have
                        // been rewritten.
                        wrappedList.GetJavaWrappedList().addAll((java.util.Collection)arrayList);
                    }
                return new ActivityProviderResult((IWrappedList)wrappedList, null);
            }

            /// <summary>
            /// Lists each type except None, the types in _profileUpdateFilters, and the types in
            /// _taggingFilters. ProfileUpdates and Tagging are in neither list, so they stand in
            /// for the types hidden behind them.
            /// </summary>
            public override IWrappedList getSupportedActivityTypes()
            {
                if (!isEnabled()) return null;
                WrappedList wrappedList = new WrappedList();
                NGActivityType[] ngactivityTypes = NGActivityType.values();
                for (int i = 0; i < ngactivityTypes.Length; i++)
                {
                    NGActivityType ngactivityType = ngactivityTypes[i];
                    if (ngactivityType == NGActivityType.None)
                    {
                        continue;
                    }
                    if (!this._profileUpdateFilters.contains(ngactivityType.name()))
                    {
                        if (this._taggingFilters.contains(ngactivityType.name()))
                        {
                            continue;
                        }
                        wrappedList.Add(new NGActivityTypeDescriptor(this, ngactivityType));
                    }
                }
                return wrappedList;
            }

            /// <summary>
            /// Answers only for types grouped under an umbrella filter. A prefixed TitleChange
            /// looks up the state stored under "NewsGatorActivityType_ProfileUpdates", and a
            /// missing or false state gives False. Unprefixed and ungrouped types give None,
            /// leaving the decision to other code.
            /// </summary>
            public override Boolean3 isActivityTypeInFilter(IFeedItemView feedItemView, IWrappedMap mapActivityStates)
            {
                if (!isEnabled()) return Boolean3.None;
                String activityTypeNoPrefix = getActivityTypeNoPrefix(feedItemView.getActivityType());
                if (activityTypeNoPrefix == null)
                    return Boolean3.None;
                if (this._profileUpdateFilters.contains(activityTypeNoPrefix))
                {
                    // The key matches NGActivityTypeDescriptor.getType for ProfileUpdates, which
                    // is how filter states saved for the listed types are found here.
                    IActivityFilterState activityFilterState = (IActivityFilterState)mapActivityStates.GetJavaWrappedMap().get(NEWS_GATOR_ACTIVITYTYPE_PREFIX + NGActivityType.ProfileUpdates.name());
                    if (activityFilterState == null || (!activityFilterState.getState()))
                    {
                        return Boolean3.False;
                    }
                    return Boolean3.True;
                }
                if (this._taggingFilters.contains(activityTypeNoPrefix))
                {
                    IActivityFilterState activityFilterState = (IActivityFilterState)mapActivityStates.GetJavaWrappedMap().get(NEWS_GATOR_ACTIVITYTYPE_PREFIX + NGActivityType.Tagging.name());
                    if (activityFilterState == null || (!activityFilterState.getState()))
                    {
                        return Boolean3.False;
                    }
                    return Boolean3.True;
                }
                return Boolean3.None;
            }

            /// <summary>
            /// Only items whose prefixed type resolves to StatusMessage are changed. They get their
            /// rendered text in the STATUS_MESSAGE property, and all other items are left alone.
            /// </summary>
            public virtual void addStatusMessagesAsText(IWrappedList feedItems)
            {
                if (!isEnabled()) return;
                Iterator it = feedItems.GetJavaWrappedList().iterator();
                while (it.hasNext())
                {
                    object item = it.next();
                    IFeedItem feedItem = (IFeedItem)item;
                    String actType = feedItem.getPropertyStringValue(AtomManager.ActivityType);
                    String activityTypeNoPrefix = getActivityTypeNoPrefix(actType);
                    if (activityTypeNoPrefix != null)
                    {
                        NGActivityType ngActivityType = NGActivityType.tryGetValue(activityTypeNoPrefix);
                        if (ngActivityType == NGActivityType.StatusMessage)
                        {
                            // Reuses the same parsing as the sidebar views, so it also depends on
                            // init having created the parser.
                            IFeedItemView feedItemView = createFeedItemView(feedItem);
                            if (feedItemView != null)
                            {
                                // Fills the template placeholders with the view's activity
                                // parameters to produce plain text.
                                String strStatusMessages = PeopleUtils.formatParamText(feedItemView.getTemplateText(), feedItemView.getActivityParams());
                                feedItem.setPropertyValue("STATUS_MESSAGE", (object)strStatusMessages);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Enum for all values NewsGator's documentation recognizes
            /// Without "Colleague Creation" value that's only in SharePoint 2010
            /// </summary>
            internal sealed class NGActivityType : Enum
            {
                /// <summary>
                /// Ordinals run from 0 to 35 in declaration order, and allValues lists the same
                /// values in the same order.
                /// </summary>
                public static NGActivityType ProfileUpdates = new NGActivityType("ProfileUpdates", 0);
                public static NGActivityType Tagging = new NGActivityType("Tagging", 1);
                public static NGActivityType EditDocument = new NGActivityType("EditDocument", 2);
                public static NGActivityType Document = new NGActivityType("Document", 3);
                public static NGActivityType Microblogging = new NGActivityType("Microblogging", 4);
                public static NGActivityType JoinCommunity = new NGActivityType("JoinCommunity", 5);
                public static NGActivityType Wiki = new NGActivityType("Wiki", 6);
                public static NGActivityType Link = new NGActivityType("Link", 7);
                public static NGActivityType Task = new NGActivityType("Task", 8);
                public static NGActivityType Event = new NGActivityType("Event", 9);
                public static NGActivityType Discussion = new NGActivityType("Discussion", 10);
                public static NGActivityType DiscussionReply = new NGActivityType("DiscussionReply", 11);
                public static NGActivityType NewsGatorQA = new NGActivityType("NewsGatorQA", 12);
                public static NGActivityType VideoAuthor = new NGActivityType("VideoAuthor", 13);
                public static NGActivityType Video = new NGActivityType("Video", 14);
                public static NGActivityType Picture = new NGActivityType("Picture", 15);
                public static NGActivityType Idea = new NGActivityType("Idea", 16);
                public static NGActivityType Contact = new NGActivityType("Contact", 17);
                public static NGActivityType Announcement = new NGActivityType("Announcement", 18);
                public static NGActivityType NGBadging = new NGActivityType("NGBadging", 19);
                public static NGActivityType StatusMessage = new NGActivityType("StatusMessage", 20);
                public static NGActivityType SharingInterests = new NGActivityType("SharingInterests", 21);
                public static NGActivityType SocialTaggingByColleague = new NGActivityType("SocialTaggingByColleague", 22);
                public static NGActivityType SocialTaggingByAnyone = new NGActivityType("SocialTaggingByAnyone", 23);
                public static NGActivityType SocialRatings = new NGActivityType("SocialRatings", 24);
                public static NGActivityType TitleChange = new NGActivityType("TitleChange", 25);
                public static NGActivityType ManagerChange = new NGActivityType("ManagerChange", 26);
                public static NGActivityType BlogUpdate = new NGActivityType("BlogUpdate", 27);
                public static NGActivityType NewMembership = new NGActivityType("NewMembership", 28);
                public static NGActivityType Birthday_Reminder = new NGActivityType("Birthday_Reminder", 29);
                public static NGActivityType Birthday_Today = new NGActivityType("Birthday_Today", 30);
                public static NGActivityType WorkplaceAnniversary_Reminder = new NGActivityType("WorkplaceAnniversary_Reminder", 31);
                public static NGActivityType WorkplaceAnniversary_Today = new NGActivityType("WorkplaceAnniversary_Today", 32);
                public static NGActivityType ColleagueAddition = new NGActivityType("ColleagueAddition", 33);
                public static NGActivityType ProfilePropertyChange = new NGActivityType("ProfilePropertyChange", 34);
                public static NGActivityType None = new NGActivityType("None", 35);

                /// <summary>
                /// Backs both tryGetValue and values, so any new value must be added here as well.
                /// </summary>
                private static readonly NGActivityType[] allValues = new NGActivityType[]
                {
                    ProfileUpdates, Tagging, EditDocument, Document, Microblogging, JoinCommunity, Wiki, Link, Task, Event,
                    Discussion, DiscussionReply, NewsGatorQA, VideoAuthor, Video, Picture, Idea, Contact, Announcement, NGBadging,
                    StatusMessage, SharingInterests, SocialTaggingByColleague, SocialTaggingByAnyone, SocialRatings, TitleChange,
                    ManagerChange, BlogUpdate, NewMembership, Birthday_Reminder, Birthday_Today, WorkplaceAnniversary_Reminder,
                    WorkplaceAnniversary_Today, ColleagueAddition, ProfilePropertyChange, None
                };

                /// <summary>
                /// Performs a linear, case-sensitive match on name(). Null and unknown strings both
                /// give None, as does the string "None".
                /// </summary>
                public static NGActivityType tryGetValue(String activityTypeString)
                {
                    if (activityTypeString != null)
                    {
                        foreach (NGActivityType activityType in allValues)
                        {
                            if (activityTypeString.Equals(activityType.name()))
                            {
                                return activityType;
                            }
                        }
                    }
                    return NGActivityType.None;
                }

                /// <summary>
                /// Six types have their own image. Every other type, including None, shares the
                /// ProfileUpdates image.
                /// </summary>
                public String getIconName()
                {
                    String result = null;
                    if (this == ProfileUpdates)
                        result = FabricImages.__n5f4259499174ce5fde06546b.ToString();
                    else if (this == Tagging)
                        result = FabricImages.__na18869db593b8c56d5d42b59.ToString();
                    else if (this == StatusMessage)
                        result = FabricImages.__n328dedc10c5d5368bebf1386.ToString();
                    else if (this == SocialRatings)
                        result = FabricImages.__n79ab7dd17f7c461324e77730.ToString();
                    else if (this == BlogUpdate)
                        result = FabricImages.__n103a3addbddca97ece887563.ToString();
                    else if (this == ColleagueAddition)
                        result = FabricImages.__nb1d2d045160b0b7d9a8da4a9.ToString();
                    else
                        result = FabricImages.__n5f4259499174ce5fde06546b.ToString();
                    return result;
                }

                public static NGActivityType[] values()
                {
                    // Returns a copy, so callers cannot reorder or replace entries in allValues.
                    return (NGActivityType[])allValues.Clone();
                }

                public String getText()
                {
                    // Looks up the display text in NGMessages using this value's toString() as the
                    // key.
                    return NGMessages.getString(this.toString());
                }

                private NGActivityType(String str, int i) : base(str, i)
                {
                }
            }


            /// <summary>
            /// Describes one type for the filter list built by getSupportedActivityTypes.
            /// </summary>
            internal sealed class NGActivityTypeDescriptor : Object, IActivityType
            {
                private readonly NewsGatorActivitiesProvider provider;

                private readonly NGActivityType activityType;

                internal NGActivityTypeDescriptor(NewsGatorActivitiesProvider provider, NGActivityType activityType)
                {
                    this.provider = provider;
                    this.activityType = activityType;
                }

                public String getDisplayName()
                {
                    return this.activityType.getText();
                }

                public String getGroup()
                {
                    // Every descriptor reports the fixed group "SharePoint" and no subgroup.
                    return "SharePoint";
                }

                public String getIconName()
                {
                    // Always the ProfileUpdates image, whatever the type. Feed item views get
                    // their icons from NGActivityType.getIconName instead.
                    return FabricImages.__n5f4259499174ce5fde06546b.ToString();
                }

                public String getSubGroup()
                {
                    return null;
                }

                public String getType()
                {
                    // Returns a prefixed name such as "NewsGatorActivityType_Tagging". These are
                    // the same keys that isActivityTypeInFilter reads from the filter-state map.
                    return NewsGatorActivitiesProvider.NEWS_GATOR_ACTIVITYTYPE_PREFIX + this.activityType.name();
                }
            }

            /// <summary>
            /// Used by getActivityFeed only for the feed read without an account name.
            /// </summary>
            internal class ExcludeOwnActivitiesPredicate : Object, Predicate
            {
                internal NewsGatorActivitiesProvider provider;

                /// <summary>
                /// Returns false when the item's authorAccountName equals the current user's
                /// profile account, using !notEquals as the equality test. It returns true
                /// otherwise, and also when there is no profile.
                /// </summary>
                public virtual Boolean evaluate(IFeedItem item)
                {
                    String text = item.getPropertyStringValue("authorAccountName");
                    if (this.provider.socialServerUserProfile != null && !JTextUtil.notEquals(this.provider.socialServerUserProfile.getAccountName(), text))
                        return false;
                    return true;
                }

                internal ExcludeOwnActivitiesPredicate(NewsGatorActivitiesProvider newsGatorActivitiesProvider)
                {
                    this.provider = newsGatorActivitiesProvider;
                }

                /// <summary>
                /// This untyped overload is the one the Predicate interface calls. A non-IFeedItem
                /// argument fails the cast with an InvalidCastException.
                /// </summary>
                public virtual Boolean evaluate(object obj)
                {
                    return this.evaluate((IFeedItem)obj);
                }
            }
        }
    }
