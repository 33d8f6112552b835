/*
 * Loads the Microsoft 365 groups the client belongs to through Microsoft Graph. It keeps them both
 * as an array sorted by display name and as a dictionary keyed by id that is built from that
 * array. It offers lookups, lists channels, and creates the chats-and-meetings library when first
 * asked for it. getGroups does the fetching, and every fetch clears the dictionary so that
 * getGroupsCache rebuilds it from the new array. Shared state is guarded by locking on the
 * instance, but the Graph calls run outside the lock.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils.log;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.social
{
    internal class Office365GroupsManager : GraphODataManager, IOffice365GroupsManager
    {
        private const string OdataNavigationLink = "drive@odata.navigationLink";
        /// <summary>
        /// Last result of getGroups. After a failed fetch it is an empty array, and it stays empty
        /// until a call asks for a refresh.
        /// </summary>
        private IOffice365Group[] _groupsArray;

        private IDictionary<string, IOffice365Group> _groupsCache;
        private ChatsAndMeetingLibrary _chatLibrary;

        internal Office365GroupsManager(SPSite site) : base(site)
        {
        }

        /// <summary>
        /// Checks the dictionary under the lock, then calls getGroups outside it so the network
        /// call does not hold the lock. If two threads arrive together, both may build a
        /// dictionary, and the later one is kept.
        /// </summary>
        private IDictionary<string, IOffice365Group> getGroupsCache()
        {
            lock (this)
            {
                if (_groupsCache != null)
                    return _groupsCache;
            }
            var arr = getGroups(false);
            lock (this)
            {
                var cache = new Dictionary<string, IOffice365Group>(arr.Length);
                foreach (var item in arr)
                    cache[item.getId()] = item;

                _groupsCache = cache;
                return cache;
            }
        }

        public IOffice365Group getContainingGroup(string fullUrl)
        {
            // An empty id, or one that matches no known group, yields null.
            var id = Office365Configuration.Office365GroupsInfo.getContainingGroupId(fullUrl);
            IOffice365Group res;
            return id.NotEmpty() && getGroupsCache().TryGetValue(id, out res) ? res : null;
        }

        public IOffice365Group getGroup(String groupKey)
        {
            // A key starting with "http" (any case) is treated as a URL and mapped to a group id;
            // any other key is used as the id itself.
            if (groupKey.StartsWithIgnoreCase("http"))
                groupKey = Office365Configuration.Office365GroupsInfo.getGroupId(groupKey);
            IOffice365Group res;
            return groupKey.NotEmpty() && getGroupsCache().TryGetValue(groupKey, out res) ? res : null;
        }

        public IOffice365Group[] getGroups(bool refresh)
        {
            lock (this)
            {
                if (_groupsArray != null && !refresh)
                    return _groupsArray;
            }

            IOffice365Group[] res;
            try
            {

                var data = MicrosoftGraphServices.ReadFeedToEnd(MicrosoftGraphServices.getMemberOf(ClientId), "application/json;odata.streaming=true;IEEE754Compatible=false");
                var jgroups = MicrosoftGraphServices.ParseFeed(data, jo => new Office365Group(Site, jo, true));

                Office365Group[] data2;
                try
                {
                    // Groups whose feed entry had no URL get one from a batched /groups/{id}/drive
                    // request, which supplies the drive's webUrl. Groups that still have no URL
                    // are then dropped.
                    data2 = jgroups.FindAll(g => g.getUrl() == null).ToArray();

                    Connectivity.runBatchRequests(ClientId, data2, group => "/groups/{0}/drive".format(group.getId()), (group, resp) => group.setUrl(ExtJson.getString(resp, "webUrl")));
                    jgroups.RemoveAll(group => group.getUrl().isEmpty());
                }
                catch (Exception ex)
                {
                    // If the batch fails, the error is logged and the groups keep whatever URL
                    // they had, including none.
                    Logger.Error(ex, "Office365GroupsManager.parseGroupsInfo: sorting failed");
                }

                var groupsById = new StringClosedDictionary<Office365Group>(jgroups, t => t.getId());

                // The result comes only from the associated-teams feed. An entry whose id matched
                // a group parsed above reuses that group and keeps its resolved URL; otherwise a
                // new group is built with false.
                var groups2 = MicrosoftGraphServices.ParseFeed(MicrosoftGraphServices.ReadFeedToEnd(MicrosoftGraphServices.getAssociatedTeams(ClientId), "application/json;odata.streaming=true;IEEE754Compatible=false"), jo => groupsById[ExtJson.getString(jo, "id")] ?? new Office365Group(Site, jo, false));
                groups2.Sort((g1, g2) => StringComparer.CurrentCultureIgnoreCase.Compare(g1.getDisplayName(), g2.getDisplayName()));

                lock (this)
                {
                    _groupsCache = null;
                    return (_groupsArray = res = groups2.ToArray());
                }
            }
            catch (Exception ex)
            {
                // On any failure the cached array becomes empty instead of keeping the previous
                // one.
                Logger.Error(ex, "Office365GroupsManager.getJoinedGroups failed.");
            }

            lock (this)
            {
                _groupsCache = null;
                return _groupsArray = res = new IOffice365Group[0];
            }
        }

        public void setProxyData(SiteWebProxyData proxyData)
        {
            // Sets a proxy shared by all Graph requests, not only this manager's.
            MicrosoftGraphServicesManager.setProxyData(proxyData);
        }

        public ContentLibrary getChatAndMeetings(IPersistentPreferenceProvider prefProvider)
        {
            lock (this)
            {
                // Created once; the preference provider passed on any later call is ignored.
                if (_chatLibrary == null)
                    _chatLibrary = new ChatsAndMeetingLibrary(Site, ClientId, prefProvider);
                return _chatLibrary;
            }
        }

        public IOffice365TeamChannel[] getAllChannels(bool refresh)
        {
            var teams = getGroups(refresh);
            var res = new List<IOffice365TeamChannel>();
            // Sends one batched /teams/{id}/allChannels request per group and skips channels of
            // archived teams. The channels are returned in response order, not in compareWith
            // order.
            Connectivity.runBatchRequests(ClientId, teams, team => "/teams/{0}/allChannels".format(team.getId()), (team, resp) =>
            {
                if (!team.isArchived())
                    Coll.each(MicrosoftGraphServices.ReadGraphValue(resp), jo => res.Add(new Office365TeamChannel((Office365Group)team, ClientId, (IDictionary<string, object>)jo)));
            });
            return res.ToArray();
        }
    }
}
