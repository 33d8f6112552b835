/*
 * Wraps an inner microblogging manager and doubles as the dispatcher for activity updates. Unlike
 * the community and follow wrappers, none of its posting methods fire events themselves. Listeners
 * hear an ActivityUpdateEvent only when some caller passes one to the public fireEvent.
 * getInlineManager hands out the inner manager itself, so work done through it bypasses this
 * wrapper.
 */
namespace com.daltedor.sharepoint.sidebar.social.cache
{
    [global::IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/events/personal/ActivityUpdateEvent;Lcom/daltedor/sharepoint/sidebar/events/personal/IActivityUpdateListener;>;")]
    public partial class MicroBloggerManager : global::com.daltedor.sharepoint.sidebar.events.EventDispatcher
    {
        private com.daltedor.social.IMicroBloggerManager _manager;
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 132, 66, 106
        })]
        public virtual void fireEvent(com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent pe)
        {
            // Forwards straight to the base dispatcher; the override only gives callers a public
            // entry point that is typed to ActivityUpdateEvent.
            base.fireEvent(pe);
        }

        [global::IKVM.Attributes.LineNumberTable(25)]
        public virtual com.daltedor.social.IListEntry postComment(string content, string repliesUri, string activityType)
        {
            // Returns the entry created by the inner manager without change, and fires no event.
            return this._manager.postComment(content, repliesUri, activityType);
        }

        [global::IKVM.Attributes.LineNumberTable(20)]
        public virtual com.daltedor.social.IListEntry updateStatus(string status, string updatesUri)
        {
            return this._manager.updateStatus(status, updatesUri);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 135, 130, 111
        })]
        public virtual void writeMessage(string content, string userId)
        {
            // Returns nothing and notifies no listener; any result or failure comes only from the
            // inner call.
            this._manager.writeMessage(content, userId);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 139, 98, 137, 104
        })]
        public MicroBloggerManager(com.daltedor.social.IMicroBloggerManager manager)
        {
            _manager = manager;
        }

        [global::IKVM.Attributes.LineNumberTable(35)]
        public virtual string getCommunityUpdatesPostUri(string communityId)
        {
            return this._manager.getCommunityUpdatesPostUri(communityId);
        }

        [global::IKVM.Attributes.LineNumberTable(45)]
        public virtual com.daltedor.social.IMicroBloggerManager getInlineManager()
        {
            // Exposes the wrapped manager directly, so calls on it never pass through this class
            // or its dispatcher.
            return this._manager;
        }
    }
}
