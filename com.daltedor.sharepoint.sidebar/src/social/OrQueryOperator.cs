/*
 * Gathers query matches into a target set: runOperator stores the set and hands its profiles to
 * the query, passing itself so that matches come back through addProfile.
 */
using System;
using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.social
{
    public sealed class OrQueryOperator : Object, QueryOperator
    {
        private UserProfileQuery _query;
        private UserProfileSet _set;

        public void addProfile(UserProfile2 user)
        {
            _set.add(user);
        }

        public OrQueryOperator(UserProfileQuery query)
        {
            _query = query;
        }

        public void addProfile(UserProperties user)
        {
            // The single UserProperties is wrapped in a one-element array to build a UserProfile2.
            var profiles = new UserProperties[] {user};
            addProfile(new UserProfile2(profiles));
        }

        public void runOperator(UserProfileSet set)
        {
            // This must be set before runQuery, because addProfile calls made during the query go
            // into _set.
            _set = set;
            if (_query != null)
            {
                _query.runQuery(set.getUserProfiles(), this);
            }
        }
    }
}
