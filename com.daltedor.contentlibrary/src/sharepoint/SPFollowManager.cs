using System;
using System.Collections.Generic;
using com.daltedor.social;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Follows people, documents and sites through the site's social.following REST service.
    /// Followed resources are kept per resource type until refresh is asked for.
    /// </summary>
    internal class SPFollowManager : IFollowManager
    {
        // SP.Social.SocialActorType values, and the matching SP.Social.SocialActorTypes flags.
        private const int ActorUser = 0;
        private const int ActorDocument = 1;
        private const int ActorSite = 2;

        private readonly SPSite _site;
        private readonly Dictionary<string, FollowedResource[]> _followed = new Dictionary<string, FollowedResource[]>();

        public SPFollowManager(SPSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Profiles are users, files are documents; every other resource type is followed as a
        /// site.
        /// </summary>
        private static int getActorType(string resourceType)
        {
            switch (resourceType)
            {
                case Constants.PROFILES_LIST_ID:
                    return ActorUser;
                case Constants.FILES_LIST_ID:
                    return ActorDocument;
                default:
                    return ActorSite;
            }
        }

        private static IDictionary<string, object> createActor(string resourceType, string resourceId)
        {
            int actorType = getActorType(resourceType);
            var actor = new Dictionary<string, object>();
            actor["__metadata"] = new Dictionary<string, object> { { "type", "SP.Social.SocialActorInfo" } };
            actor["ActorType"] = actorType;
            actor[actorType == ActorUser ? "AccountName" : "ContentUri"] = resourceId;
            return new Dictionary<string, object> { { "actor", actor } };
        }

        public void follow(string resourceType, string resourceId)
        {
            _site.sendJsonPost("/_api/social.following/follow", null, createActor(resourceType, resourceId));
            refresh();
        }

        public void unfollow(string resourceType, string resourceId)
        {
            _site.sendJsonPost("/_api/social.following/stopfollowing", null, createActor(resourceType, resourceId));
            refresh();
        }

        public bool isFollowed(string resourceType, string resourceId)
        {
            var res = _site.sendJsonPost("/_api/social.following/isfollowed", null, createActor(resourceType, resourceId));
            return true.Equals(ExtJson.get(res, "IsFollowed"));
        }

        public FollowedResource[] getFollowedResources(string resourceType, bool refresh)
        {
            lock (_followed)
            {
                FollowedResource[] res;
                if (!refresh && _followed.TryGetValue(resourceType, out res))
                    return res;

                // The types argument takes flags: 1 users, 2 documents, 4 sites.
                int types = 1 << getActorType(resourceType);
                var json = _site.sendJsonGet("/_api/social.following/my/followed(types=" + types + ")", null, true);
                var list = new List<FollowedResource>();
                foreach (IDictionary<string, object> actor in ExtJson.getArray(json, "Followed.results") ?? new object[0])
                {
                    var url = ExtJson.getString(actor, "ContentUri") ?? ExtJson.getString(actor, "Uri");
                    list.Add(new FollowedResource(ExtJson.getString(actor, "Name"), url));
                }
                res = list.ToArray();
                _followed[resourceType] = res;
                return res;
            }
        }

        public void followFile(Document document, bool follow)
        {
            followNode(document, follow);
        }

        public void followFolder(Folder folder, bool follow)
        {
            followNode(folder, follow);
        }

        private void followNode(ContentNode node, bool follow)
        {
            if (follow)
                this.follow(Constants.FILES_LIST_ID, node.getUrl());
            else
                unfollow(Constants.FILES_LIST_ID, node.getUrl());
        }

        public void pinFile(Document document, bool pin)
        {
            throw new NotSupportedException("SPFollowManager.pinFile");
        }

        public void pinFolder(Folder folder, bool pin)
        {
            throw new NotSupportedException("SPFollowManager.pinFolder");
        }

        public void lockFile(Document document, bool @lock)
        {
            throw new NotSupportedException("SPFollowManager.lockFile");
        }

        public void refresh()
        {
            lock (_followed)
                _followed.Clear();
        }
    }
}
