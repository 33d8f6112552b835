/*
 * Wraps the Microsoft Graph REST calls used by the SharePoint services. Each call builds a
 * relative resource path from the constant templates, adds the v1.0 or beta root for the caller's
 * client id, and passes it to Connectivity as a GET, POST or DELETE. Browse methods return the raw
 * response text, which callers turn into records with ReadFeed or ReadFeedToEnd; these check for
 * an error object, collect the "value" array and can follow @odata.nextLink pages through
 * getNextPage. The sharing helpers encode an item URL as a Graph share id and post a createLink
 * request against it. The class holds no mutable state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.sharepoint.services.Properties;
using System.IO;
namespace com.daltedor.sharepoint.services.microsoftgraph
{
    public static class MicrosoftGraphServices
    {
        /// <summary>
        /// Property Graph adds to a page when more results remain; ReadFeed reads its absolute URL
        /// to fetch the next page.
        /// </summary>
        private const string OdataNextPage = "@odata.nextLink";
        private const string OdataType = "@odata.type";

        private const string Graphv1_0 = "/v1.0";
        private const string Beta = "/beta";
        private const string Me = "/me";
        /// <summary>
        /// Filled by getUser with either an object id or a user principal name.
        /// </summary>
        private const string User = "/users/{0}";

        private const string MemberOf = Me + "/" + "joinedTeams";
        private const string AssoiatedTeams = Me + "/" + "teamwork/associatedTeams";

        /// <summary>
        /// Resolved under /me, so the group is looked up through the signed-in user rather than the
        /// /groups root.
        /// </summary>
        private const string Group = Me + "/" + "groups" + "/" + "{0}";

        private const string Recent = Me + "/drive/recent?$select=remoteItem&$top=100";
        /// <summary>
        /// Appended to a driveItem path: createLinkFromSharedId nests SharedId2DriveItem here,
        /// giving /shares/{id}/driveItem/createLink.
        /// </summary>
        private const string CreateLink = "{0}" + "/createLink";
        private const string SharedId2DriveItem = "/shares/{0}/driveItem";

        /// <summary>
        /// {0} takes an OData filter expression inserted verbatim, {1} the page size.
        /// </summary>
        private const string SharedInsights = Me + "/insights/shared?$filter={0}&$top={1}";

        private const string AllGroups = "/myorganization/groups";
        /// <summary>
        /// Keeps only groups whose groupTypes contains 'Unified'; the '+' signs stand for spaces in
        /// the query string.
        /// </summary>
        private const string All365Groups = "/myorganization/groups?$filter=groupTypes/any(c:c+eq+'Unified')";

        /// <summary>
        /// POST to this $ref path adds a member reference; removal uses GroupMember, which names
        /// the member in the path.
        /// </summary>
        private const string GroupMembers = "/groups/{0}/members/$ref";
        private const string ChannelMembers = "/teams/{0}/channels/{1}/members?top=999";
        private const string GroupMember = "/groups/{0}/members/{1}/$ref";

        public const string TeamChannels = "/teams/{0}/allChannels";
        private const string SharePointRootSite = "/sites/root";

        private const string SearchQuery = "/search/query?$top={0}";

        private const string SharePointRootUrl = SharePointRootSite + "/sharepointIds/siteUrl";

        private const string OneDriveRootSite = "/me/drive";
        private const string OneDriveRootSiteUrl = OneDriveRootSite + "/root/sharepointIds/siteUrl";

        private const string TeamSendMessageToChannel = "/teams/{0}/channels/{1}/messages";
        private const string MyTeams = "/teams/{0}/channels";

        public const string GroupSharePointUrl = "/groups/{0}/drive";
        public const string ChannelSharePointUrl = "/teams/{0}/channels/{1}/filesFolder";

        /// <summary>
        /// The endpoint comes from MicrosoftGraphAuthentication for the given client id; every
        /// resource template starts with "/", so plain concatenation yields a valid URL.
        /// </summary>
        public static string getGraphv1_0_Url(object clientId)
            => MicrosoftGraphAuthentication.getMSGraphEndpoint(clientId) + Graphv1_0;
        private static string getBeta_Url(object clientId)
            => MicrosoftGraphAuthentication.getMSGraphEndpoint(clientId) + Beta;

        #region Group memebership 
        /// <summary>
        /// Posts an empty body to the group action and returns only Connectivity's success flag.
        /// </summary>
        public static bool subscribeByMail(string groupId, object clientId)
        {
            return Connectivity.postRequest(
                getGraphv1_0_Url(clientId),
                string.Format("/groups/{0}/microsoft.graph.subscribeByMail", groupId),
                string.Empty);
        }
        public static bool unsubscribeByMail(string groupId, object clientId)
        {
            return Connectivity.postRequest(
                getGraphv1_0_Url(clientId),
                string.Format("/groups/{0}/microsoft.graph.unsubscribeByMail", groupId),
                string.Empty);
        }
        public static bool createGroupMember(string groupId, string userId, object clientId)
        {
            // For userId "abc" the body is {"@odata.id":"users/abc"}, a reference to the user
            // relative to the v1.0 root.
            string data = "{" + string.Format(@"""@odata.id"":""users/{0}""", userId) + "}";
            return Connectivity.postRequest(
                getGraphv1_0_Url(clientId),
                string.Format(GroupMembers, groupId),
                data);
        }
        public static bool removeGroupMember(string groupId, string userId, object clientId)
        {
            string responseBody;
            // The response body is discarded; only the success flag reaches the caller.
            return Connectivity.deleteRequest(
                getGraphv1_0_Url(clientId),
                string.Format(GroupMember, groupId, userId),
                out responseBody);
        }
        #endregion
        #region Browse
        public static string getUser(object clientId)
            => getUser(string.Empty, clientId);
        /// <summary>
        /// A null or empty id reads the signed-in user through /me; any other value reads
        /// /users/{id}.
        /// </summary>
        public static string getUser(string userIdOrPrincipalName, object clientId)
        => string.IsNullOrEmpty(userIdOrPrincipalName) ?
            Connectivity.getRequest(getGraphv1_0_Url(clientId), Me, Connectivity.RequestMetadataType.None) :
                    Connectivity.getRequest(getGraphv1_0_Url(clientId), string.Format(User, userIdOrPrincipalName), Connectivity.RequestMetadataType.None);
        public static string getGroup(string groupId, object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), string.Format(Group, groupId), Connectivity.RequestMetadataType.Full);
        public static string getAllGroups(object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), AllGroups, Connectivity.RequestMetadataType.Full);
        public static string getAll365Groups(object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), All365Groups, Connectivity.RequestMetadataType.Full);
        public static string getSharedInsights(object clientId, string filter, int count)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), SharedInsights.format(filter, count), Connectivity.RequestMetadataType.Default);
        public static string getMemberOf(object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), MemberOf, Connectivity.RequestMetadataType.Default);
        public static string getAssociatedTeams(object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), AssoiatedTeams, Connectivity.RequestMetadataType.Default);
        /// <summary>
        /// Uses the beta root, as GetChannelMembers does.
        /// </summary>
        public static string GetChannelSharePointUrl(object clientId, string teamId, string channelId)
            =>  Connectivity.getRequest(
                    getBeta_Url(clientId),
                    ChannelSharePointUrl.format(teamId, channelId),
                    Connectivity.RequestMetadataType.Default);
        public static string GetChannelMembers(object clientId, string teamId, string channelId)
            => Connectivity.getRequest(
                    getBeta_Url(clientId),
                    ChannelMembers.format(teamId, channelId),
                    Connectivity.RequestMetadataType.Default);
        public static string getTeamChannels(string teamId, object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), string.Format(TeamChannels,teamId), Connectivity.RequestMetadataType.Full);
        #endregion
        #region Paging
        public static string getRecentItems(object clientId)
            => Connectivity.getRequest(getGraphv1_0_Url(clientId), Recent, "application/json, text/plain, */*", Connectivity.RequestMetadataType.Full, true);

        /// <summary>
        /// nextPageUrl is already absolute, so it serves as the base and the resource path stays
        /// empty.
        /// </summary>
        public static string getNextPage(string nextPageUrl, string requestAccept)
            => Connectivity.getRequest(nextPageUrl, string.Empty, requestAccept, Connectivity.RequestMetadataType.Full);

        #endregion
        #region SharePoint REST API Calls
        public static string getSharePointRootSiteUrl(object clientId)
            => Connectivity.getRequest(
                getGraphv1_0_Url(clientId), 
                SharePointRootUrl,
                "application/json;odata.streaming=true;IEEE754Compatible=false",
                Connectivity.RequestMetadataType.Default
            );
        /// <summary>
        /// Only builds the URL string, taking the endpoint from azureApp instead of resolving it
        /// from a client id.
        /// </summary>
        public static string getSharePointRootSiteEndpoint(AzureApplicationInfo azureApp)
            => azureApp.GraphEndpoint + "/v1.0" + SharePointRootSite;
        public static string getSharePointRootSite(object clientId)
            => Connectivity.getRequest(
                getGraphv1_0_Url(clientId),
                 SharePointRootSite,
                "application/json;odata.streaming=true;IEEE754Compatible=false",
                Connectivity.RequestMetadataType.Default
            );
        /// <summary>
        /// Runs a Graph search for at most two sites. With no OneDrive URL the query is "*";
        /// otherwise the OneDrive root site is excluded, so the query inside the JSON becomes
        /// -Path:"&lt;root site&gt;". The POST's boolean result is ignored: a non-empty response is
        /// parsed and returned, an empty one gives null.
        /// </summary>
        public static object getFirstSharePointSite(object clientId)
        {
            string oneDriveUrl = getOneDriveUrl(clientId);

            // Placeholders are filled with Replace because the JSON braces would break
            // string.Format.
            var search_json = "{\"requests\": [{\"entityTypes\": [\"site\"],\"query\": {\"queryString\": \"{0}\"}}]}";
            var search = (!oneDriveUrl.NotEmpty() ?
                 "*" :
                 "-Path:\\\"{0}\\\"".format(oneDriveUrl.getRootSite())
                 );
            string response;
            Connectivity.postRequest(
                getGraphv1_0_Url(clientId),
                 SearchQuery.format(2),
                search_json.Replace("{0}", search),
                out response);
            return (response.NotEmpty() ?
                ExtJson.readJson(response) :
                null);
        }
        /// <summary>
        /// Reads /me/drive and returns its webUrl, or null when the response is empty.
        /// </summary>
        public static string getOneDriveUrl(object clientId)
        {
            string url = getOneDriveRootSite(clientId);
            return (url.NotEmpty() ?
                ExtJson.getString(ExtJson.readJson(url), "webUrl") :
                null);
        }
        public static string getOneDriveRootSite(object clientId)
            => Connectivity.getRequest(
                getGraphv1_0_Url(clientId),
                 OneDriveRootSite,
                "application/json;odata.streaming=true;IEEE754Compatible=false",
                Connectivity.RequestMetadataType.Default
            );
        #endregion
        #region Send Card To Group 
        public static String escapeTextForCard(String text)
        {
            String escapedText;
            escapedText = text.Replace("\\", "\\\\").Replace("'", "\\u0027").Replace("\"", "\\\"");
            return escapedText;
        }
        public static bool sendAdaptiveCardToTeamChannel(object clientId, string teamId, string channelId, string channelName, string text, string adaptiveCardContent, string mentioned)
        {
            string res;
            var resource = TeamSendMessageToChannel.format(teamId, channelId);
            // The same attachment id appears in the body's <attachment> tag and in the attachments
            // array. Both must match for the card to render inline. Placeholders are filled with
            // Replace rather than string.Format because the JSON braces would break Format. The
            // "mentions" key is quoted like the other keys.
            var data = "{\"subject\":null,\"body\":{ \"contentType\":\"html\",\"content\":\"{0}<br/><attachment id=\\\"74d20c7f34aa4a7fb74e2b30004247c5\\\"></attachment>\"},\"attachments\":[{\"id\":\"74d20c7f34aa4a7fb74e2b30004247c5\",\"contentType\":\"application/vnd.microsoft.card.adaptive\",\"contentUrl\":null,\"content\":\"$content\",\"name\":null,\"thumbnailUrl\":null}], \"mentions\": {1}}";
            // Text goes into the HTML body and the card JSON into the attachment's content string,
            // so both are escaped.
            data = data.Replace("{0}", escapeTextForCard(text));
            // mentioned is inserted without escaping and becomes the JSON value of "mentions", so
            // the caller must pass valid JSON.
            data = data.Replace("{1}", mentioned);
            // The adaptive card is sent as a JSON document serialized inside a string, which is
            // why it is escaped rather than embedded as an object.
            data = data.Replace("$content", escapeTextForCard(adaptiveCardContent));
            var result = Connectivity.postRequest(getBeta_Url(clientId), resource, data, out res);
            return result;
        }
        #endregion
        #region Sharing
        /// <summary>
        /// Builds a Graph share id: base64 of the UTF-8 URL, trailing '=' removed, '/' changed to
        /// '_' and '+' to '-', prefixed with "u!". For "ab?" the bytes 61 62 3F encode as "YWI/",
        /// which gives "u!YWI_".
        /// </summary>
        public static string createGraphSharedId(string itemUrl)
        {
            var encode = Convert.ToBase64String(Encoding.UTF8.GetBytes(itemUrl)).TrimEnd("=".ToCharArray());
            return "u!" + encode.Replace('/', '_').Replace('+', '-');
        }
        /// <summary>
        /// The client id is resolved from the item URL. A non-empty password requests an anonymous
        /// view link protected by that password; otherwise the view link is scoped to the
        /// organization. The new link's URL is read from link.webUrl.
        /// </summary>
        public static string createPublicLinkFromSharedId(string itemUrl, string password)
        {
            object clientId = MicrosoftGraphAuthentication.getClientId(itemUrl);
            string getResult = createGraphSharedId(itemUrl);

            IDictionary<string, object> payload = ExtJson.CreateJsonObj();
            payload["type"] = "view";
            payload["scope"] = (password.NotEmpty() ? "anonymous" : "organization");
            if (password.NotEmpty())
                payload["password"] = password;

            IDictionary<string, object> getPublicLinkResult = createLinkFromSharedId(clientId, getResult, payload);
            return ExtJson.getString(getPublicLinkResult, "link.webUrl");
        }
        /// <summary>
        /// Posts the payload to /shares/{sharedId}/driveItem/createLink. Returns the parsed
        /// response, or null when the response is empty or does not parse to a dictionary.
        /// </summary>
        public static IDictionary<string, object> createLinkFromSharedId(object clientId, string sharedId, IDictionary<string, object> payload)
        {
            string res;
            Connectivity.postRequest(
                getGraphv1_0_Url(clientId),
                CreateLink.format(SharedId2DriveItem.format(sharedId)),
                ExtJson.toJsonString(payload), out res);

            return (res.NotEmpty() ?
                ExtJson.readJson(res) as IDictionary<string, object> :
                null);
        }
        #endregion
        /// <summary>
        /// Same channel list as the /teams/{id}/channels path, requested with no metadata.
        /// </summary>
        public static string getMyTeamChannels(string teamId, object clientId)
            => Connectivity.getRequest(
                getGraphv1_0_Url(clientId),
                string.Format(MyTeams, teamId),
                Connectivity.RequestMetadataType.None);

		#region Microsoft Graph JSON Helper Classes
		/// <summary>
		/// The error check comes first, so a Graph error payload throws with its own message. A
		/// missing "value" array throws the general failure message.
		/// </summary>
		public static object[] ReadGraphValue(this IDictionary<string, object> json)
		{
			if (ExtJson.get(json, "error") != null)
				throw new SharePointException(ExtJson.getString(json, "error.message"));
			var value = ExtJson.getArray(json, "value");
			if (value == null)
				throw new SharePointException(Messages.GeneralFailure);
			return value;
		}
		public static List<IDictionary<string, object>> ReadFeed(string infoStr, string requestAccept)
			=> ReadFeed(infoStr, requestAccept, false);
		public static List<IDictionary<string, object>> ReadFeedToEnd(string infoStr, string requestAccept)
			=> ReadFeed(infoStr, requestAccept, true);

		/// <summary>
		/// Each pass parses one page, appends its items and then either fetches the next page or
		/// stops. A next page is fetched only when theBitterEnd is set and a nextLink exists. For
		/// pages of 100, 100 and 20 items, ReadFeedToEnd returns 220 and ReadFeed returns 100. An
		/// error on any page throws, and the items already collected are lost.
		/// </summary>
		private static List<IDictionary<string, object>> ReadFeed(string infoStr, string requestAccept, bool theBitterEnd)
		{
			Logger.Debug("ODataManager.ReadFeed: info: {0}", infoStr);
			List<IDictionary<string, object>> Results = new List<IDictionary<string, object>>();
			// An empty or null input produces an empty list without parsing.
			while (infoStr.NotEmpty())
			{
				var json = ExtJson.readJson(infoStr);
				var value = ReadGraphValue(json);
				foreach (var r in value)
					Results.Add(r as IDictionary<string, object>);

				var next = ExtJson.getString(json, OdataNextPage, false);
				if (theBitterEnd && next.NotEmpty())
				{
					infoStr = getNextPage(next, requestAccept);
				}
				else
					infoStr = null;
			}
			return Results;
		}

		/// <summary>
		/// Keeps input order with one converted item per record; the capacity is preset to the
		/// input count.
		/// </summary>
		public static List<T> ParseFeed<T>(this List<IDictionary<string, object>> that, Functor<IDictionary<string, object>, T> convert)
		{
			var result = new List<T>(that.Count);
			foreach (var item in that)
				result.Add(convert.Invoke(item));
			return result;

		}
		#endregion

	}
}
