/*
 * Abstract base for activity providers. It keeps a configuration bag, the social site and the
 * signed-in user's profile, and leaves building feed item views and fetching the activity feed to
 * subclasses. The constructor only creates an empty bag. init must run before subclasses rely on
 * the site or the profile, which it reads from the given properties by fixed keys. The default
 * answers list no supported activity types, leave filtering undecided, and use the runtime class
 * name as the provider key.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
    using System.Runtime.CompilerServices;
    
    using global::com.daltedor.contentlibrary;
    using global::com.daltedor.contentlibrary.feed;
    using global::Obvaro.SDK;
    using global::Obvaro.SDK.Social.Internal;
    using global::IKVM.Runtime;
    using global::IKVM.Attributes;
    using global::System;
    using global::System.Collections.Generic;

    using global::java.lang;

    using global::com.daltedor.utils;
    
    
    [Implements(new string[] {
            "Obvaro.SDK.Social.Internal.IActivitiesProvider"})]
    public abstract class NewsActivitiesProviderBase : global::java.lang.Object, global::Obvaro.SDK.Social.Internal.IActivitiesProvider
    {
        
        // getConfigurationProperties returns this same object, so callers read and change this bag
        // directly.
        protected internal global::com.daltedor.utils.PropertyBag provProps;

        // Set to null by the constructor and filled only by init.
        protected internal global::com.daltedor.contentlibrary.UserProfile2 socialServerUserProfile;
        
        // Stays null until init runs, because the constructor never sets it.
        protected internal global::com.daltedor.contentlibrary.ContentSite socialSite;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 138, 162, 137, 108, 232, 61})]
        public NewsActivitiesProviderBase()
        {
            provProps = new global::com.daltedor.utils.PropertyBag();
            socialServerUserProfile = null;
        }
        
        public abstract global::Obvaro.SDK.Social.Internal.IFeedItemView createFeedItemView(global::com.daltedor.contentlibrary.feed.IFeedItem ifi);
        
        public abstract global::Obvaro.SDK.Social.Internal.ActivityProviderResult getActivityFeed(global::Obvaro.SDK.Social.Internal.FeedGetParams fgp, global::com.daltedor.social.PageArguments pa, string str);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 136, 162, 119, 119})]
        public virtual void init(global::com.daltedor.utils.IProperties initProps)
        {
            // Each cast throws an exception if the stored value is of another type, so the caller
            // must put a site under this key and a profile under the next one.
            this.socialSite = ((global::com.daltedor.contentlibrary.ContentSite) initProps.getProperty("SOCIAL_SERVER_SITE"));
            this.socialServerUserProfile = ((global::com.daltedor.contentlibrary.UserProfile2) initProps.getProperty("LOGGED_IN_USER_PROFILE"));
        }
        
        [LineNumberTable(38)]
        public virtual global::com.daltedor.utils.IProperties getConfigurationProperties()
        {
            return provProps;
        }
        
        [LineNumberTable(43)]
        public virtual global::Obvaro.SDK.IWrappedList getSupportedActivityTypes()
        {
            // Returns null rather than an empty list, so callers must check for null before using
            // the result.
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(48)]
        public virtual global::Obvaro.SDK.Social.Internal.Boolean3 isActivityTypeInFilter(global::Obvaro.SDK.Social.Internal.IFeedItemView feedItemView, global::Obvaro.SDK.IWrappedMap mapActivityStates)
        {
            // Returns the undecided value for every item and state map, so this default neither
            // includes nor excludes any activity type.
            return global::Obvaro.SDK.Social.Internal.Boolean3.None;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(53)]
        public virtual string getProviderKey()
        {
            // Uses the runtime type, so each subclass gets its own fully qualified class name as
            // its key, not this base class's name.
            return global::java.lang.Object.instancehelper_getClass(this).getName();
        }
    }
}
