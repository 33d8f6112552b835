/*
 * Wraps an inner follow manager so that following and unfollowing a resource also notifies
 * listeners through the inherited event dispatcher. follow and unfollow delegate the call and then
 * fire a FollowEvent whose FollowData holds the same resource type and id. isFollowed is a plain
 * pass-through query that fires nothing.
 */
namespace com.daltedor.sharepoint.sidebar.social.cache
{
    [global::IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/events/bizcard/follow/FollowEvent;Lcom/daltedor/sharepoint/sidebar/events/bizcard/follow/IFollowListener;>;")]
    public partial class FollowManager : global::com.daltedor.sharepoint.sidebar.events.EventDispatcher
    {
        private com.daltedor.social.IFollowManager _manager;
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 139, 130, 137, 104
        })]
        public FollowManager(com.daltedor.social.IFollowManager manager)
        {
            _manager = manager;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 137, 98, 110, 122
        })]
        public virtual void follow(string resourceType, string resourceId)
        {
            // The inner call runs before the event is built, so if it throws, ResourceFollowed
            // never reaches listeners.
            this._manager.follow(resourceType, resourceId);
            this.fireEvent(new global::com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowEvent(global::com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowEventType.ResourceFollowed, new global::com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowData(resourceType, resourceId)));
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 136, 162, 110, 122
        })]
        public virtual void unfollow(string resourceType, string resourceId)
        {
            // Same order as follow: ResourceUnfollowed fires only after the inner unfollow returns
            // normally.
            this._manager.unfollow(resourceType, resourceId);
            this.fireEvent(new global::com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowEvent(global::com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowEventType.ResourceUnfollowed, new global::com.daltedor.sharepoint.sidebar.events.bizcard.follow.FollowData(resourceType, resourceId)));
        }

        [global::IKVM.Attributes.LineNumberTable(33)]
        public virtual bool isFollowed(string resourceType, string resourceId)
        {
            // Returns the inner manager's answer as is; a query raises no event.
            return this._manager.isFollowed(resourceType, resourceId);
        }
    }
}
