/*
 * Wraps an inner community manager so that changes to membership also notify listeners through the
 * inherited event dispatcher. Each changing call goes to the inner manager first and then raises a
 * CommunityEvent holding an event type and the affected entry. getOwners passes straight through
 * and fires nothing. isMember instead runs the inner membership check inside a MembershipCheckJob
 * handed to JUIUtil.execJob. The job writes its answer into a one-element array that isMember
 * reads once execJob returns. The inner manager is set in the constructor, and the nested job
 * reaches it through its owner reference.
 */
namespace com.daltedor.sharepoint.sidebar.social.cache
{
    [global::IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/events/bizcard/communities/CommunityEvent;Lcom/daltedor/sharepoint/sidebar/events/bizcard/communities/ICommunityListener;>;")]
    public partial class CommunityManager : global::com.daltedor.sharepoint.sidebar.events.EventDispatcher
    {
        /// <summary>
        /// Inner manager that every public method delegates to; MembershipCheckJob.run reads it
        /// through the owner field, not through a copy.
        /// </summary>
        private com.daltedor.social.ICommunityManager _manager;
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 127, 66, 112
        })]
        public virtual void fireEvent(com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType type, com.daltedor.social.IListEntry communityEntry)
        {
            // Packs the type and entry into a CommunityEvent and passes it to the fireEvent
            // overload that takes an event, so the changing methods below need only name an event
            // type.
            this.fireEvent(new global::com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEvent(type, communityEntry));
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 138, 66, 137, 104
        })]
        public CommunityManager(com.daltedor.social.ICommunityManager manager)
        {
            // Stored exactly as given; every delegating method dereferences it.
            _manager = manager;
        }

        [global::IKVM.Attributes.LineNumberTable(23)]
        public virtual com.daltedor.social.IListEntry[] getOwners(com.daltedor.social.IListEntry communityEntry)
        {
            // A read-only query: the inner result is returned unchanged and no event is fired.
            return this._manager.getOwners(communityEntry);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 135, 66, 110, 111
        })]
        public virtual void requestMembership(com.daltedor.social.IListEntry communityEntry, string requestText)
        {
            // The remote call runs first, so if it throws, no CommunityMembershipRequested event reaches
            // listeners and the UI never shows a request that was not made.
            this._manager.requestMembership(communityEntry, requestText);
            this.fireEvent(global::com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType.CommunityMembershipRequested, communityEntry);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 134, 130, 109, 111
        })]
        public virtual void joinCommunity(com.daltedor.social.IListEntry communityEntry)
        {
            // Listeners hear CommunityJoined only after the inner manager returns normally; an exception
            // skips the event.
            this._manager.joinCommunity(communityEntry);
            this.fireEvent(global::com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType.CommunityJoined, communityEntry);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 132, 66, 109, 111
        })]
        public virtual void leaveCommunity(com.daltedor.social.IListEntry communityEntry)
        {
            // Same order as join: CommunityLeft fires only once the inner manager has finished without
            // throwing.
            this._manager.leaveCommunity(communityEntry);
            this.fireEvent(global::com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType.CommunityLeft, communityEntry);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 131, 129, 67, 104, 144
        })]
        public virtual bool isMember(com.daltedor.social.IListEntry communityEntry, bool applyToParentIfExists)
        {
            // The one-element array is the only way run() can hand a bool back to this method,
            // because the job stores the array reference and writes slot 0.
            bool[] result = new bool[1];
            // Passes true as the job's noThrow constructor argument, together with this instance
            // so the job can reach the inner manager.
            global::com.daltedor.common.JUIUtil.execJob(new MembershipCheckJob(this, true, result, communityEntry, applyToParentIfExists));
            // If run() has not completed its assignment by this point, the slot still holds the
            // array default, so isMember returns false.
            return result[0];
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 129, 130, 109, 111
        })]
        public virtual void declineInvitation(com.daltedor.social.IListEntry communityEntry)
        {
            // CommunityInvitationExpired is fired only when the decline call returns normally.
            this._manager.declineInvitation(communityEntry);
            this.fireEvent(global::com.daltedor.sharepoint.sidebar.events.bizcard.communities.CommunityEventType.CommunityInvitationExpired, communityEntry);
        }

        [global::IKVM.Attributes.EnclosingMethod(null, "isMember", "(Lcom.daltedor.social.IListEntry;Z)Z")]
        internal partial class MembershipCheckJob : global::com.daltedor.common.SecondJob
        {
            /// <summary>
            /// Back-reference to the enclosing CommunityManager; run() uses it only to reach the
            /// private inner manager.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.sharepoint.sidebar.social.cache.CommunityManager owner;
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private bool[] result;
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private com.daltedor.social.IListEntry communityEntry;
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private bool applyToParentIfExists;
            
            /// <summary>
            /// Captures everything run() needs, including the caller's result array, which run()
            /// writes into.
            /// </summary>
            internal MembershipCheckJob(global::com.daltedor.sharepoint.sidebar.social.cache.CommunityManager owner, bool noThrow, bool[] result, com.daltedor.social.IListEntry communityEntry, bool applyToParentIfExists)
                : base(noThrow)
            {
                this.owner = owner;
                this.result = result;
                this.communityEntry = communityEntry;
                this.applyToParentIfExists = applyToParentIfExists;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(48)]
            protected internal override void run()
            {
                // Writes the inner manager's answer into slot 0 of the same array that isMember
                // reads after execJob.
                this.result[0] = this.owner._manager.isMember(this.communityEntry, this.applyToParentIfExists);
            }
        }

    }
}
