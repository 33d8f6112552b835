/*
 * Adapts a user profile manager to the micro-blogging interface. Status updates are passed
 * through, and comments, messages, community post URIs and recommendations throw
 * NotSupportedException.
 */
using System;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPMicroBloggerManager : IMicroBloggerManager
    {
        #region MicroBloggerManager members

        internal SPMicroBloggerManager(SPUserProfileManager manager)
        {
            _delegate = manager;
        }

        public IListEntry updateStatus(string content, string updatesUri)
        {
            // Both arguments go to the profile manager unchanged, and its result is returned as
            // is.
            return _delegate.updateStatus(content, updatesUri);
        }

        public IListEntry postComment(string content, string repliesUri, string activityType)
        {
            throw new NotSupportedException();
        }

        public IListEntry writeMessage(string content, string userId)
        {
            throw new NotSupportedException();
        }

        public string getCommunityUpdatesPostUri(string communityId)
        {
            throw new NotSupportedException();
        }

        public IListEntry recommend(IListEntry entry, bool recommend)
        {
            throw new NotSupportedException();
        }

        #endregion

        SPUserProfileManager _delegate;
    }
}
