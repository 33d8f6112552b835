/*
 * Wraps one Teams channel, read from a Graph channel JSON object, together with the team it
 * belongs to. The channel's URL and library id are kept in the shared Office365GroupsInfo
 * configuration, keyed by team id, channel id and display name, so every instance for the same
 * channel sees the same values. sendAdaptiveCard fills string templates with an email's details,
 * attachment rows and mentions, then posts the Adaptive Card to the channel through
 * MicrosoftGraphServices. Channel members are fetched on first use and kept on the instance.
 * ChannelMember holds one parsed member, and MicrosoftGraphServicesManager sets the proxy used by
 * Connectivity.
 */
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.configurations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.daltedor.social
{
    internal class Office365TeamChannel : IOffice365TeamChannel, IOData
    {
        private static readonly ILogger Logger = com.daltedor.utils.log.Logger.Instance.getLogger(typeof(Office365TeamChannel).FullName);

        private static readonly Office365GroupsInfo _groupsInfo = Office365Configuration.Office365GroupsInfo;

        private const string IdKey = "id";
        private const string DisplayNameKey = "displayName";
        private const string DescriptionKey = "description";
        private const string EmailKey = "email";
        private const string MembershipTypeKey = "membershipType";
        private const string WebUrlKey = "webUrl";

        private readonly String _id;
        private readonly Object _clientId;
        private readonly String _displayName;
        private readonly String _description;
        private readonly String _email;
        private readonly String _webUrl;
        private readonly MembershipType _membershipType;
        private readonly Office365Group _team;
        /// <summary>
        /// Set by setUrl, so the channel counts as resolved even when the URL it stored is empty.
        /// </summary>
        private bool _isUrlResolved;
        private string _libraryId;
        /// <summary>
        /// Member cache; when it is null or empty, getChannelMembers fetches the members again.
        /// </summary>
        private IChannelMemeber[] _channelMembers;

        public Office365TeamChannel(Office365Group team, Object clientId, IDictionary<string,object> jo)
        {
            _id = ExtJson.getString(jo, IdKey);
            _clientId = clientId;
            _displayName = ExtJson.getString(jo, DisplayNameKey);
            _description = ExtJson.getString(jo, DescriptionKey);
            // A null result from FromStringEx is kept here; getMembershipType treats it as
            // Standard.
            _membershipType = MembershipType.FromStringEx(ExtJson.getString(jo, MembershipTypeKey));
            _email = ExtJson.getString(jo, EmailKey);
            _webUrl = fixWebUrl(ExtJson.getString(jo, WebUrlKey));
            _team = team;
        }

        private string fixWebUrl(string webUrl)
        {
            // Turns form-style plus signs into "%20", so "Project+Plan" becomes "Project%20Plan";
            // a null or empty value is returned unchanged.
            return webUrl.NotEmpty() ? webUrl.Replace("+", "%20") : webUrl;    // escape spaces - workaround
        }

        public IOffice365Group getTeam()
        {
            return _team;
        }

        public string getDescription()
        {
            return _description;
        }

        public string getDisplayName()
        {
            return _displayName;
        }

        public string getEmailAddress()
        {
            return _email;
        }

        public string getId()
        {
            return _id;
        }

        public MembershipType getMembershipType()
        {
            return _membershipType ?? MembershipType.Standard;
        }

        private static bool isGeneral(String val)
        {
            return "General".EqualsIgnoreCase(val);
        }

        public int compareWith(IOffice365TeamChannel other)
        {
            // Puts a channel named "General" (any case) ahead of all others, and two such channels
            // compare equal. All other channels are ordered by display name, ignoring case, under
            // the current culture.
            if (isGeneral(getDisplayName())) return isGeneral(other.getDisplayName()) ? 0 : -1; 
            return isGeneral(other.getDisplayName()) ? 1 : StringComparer.CurrentCultureIgnoreCase.Compare(getDisplayName(), other.getDisplayName());
        }

        public bool isUrlResolved()
        {
            lock(this)
            {
                // True once setUrl has run on this instance, or when the configuration already
                // holds a non-empty URL for this channel, which another instance may have stored.
                return _isUrlResolved || getUrl().NotEmpty();
            }
        }

        public string getUrl()
        {
            // The boolean tells the configuration whether the channel is Standard; a channel with
            // no membership type counts as Standard.
            return _groupsInfo.getChannelUrl(_team.getId(), _id, _displayName, getMembershipType() == MembershipType.Standard);
        }

        public void setUrl(string url)
        {
            lock(this)
            {
                // Only the flag is set under the lock; the configuration write below happens
                // outside it.
                _isUrlResolved = true;
            }
            _groupsInfo.setChannelUrl(_team.getId(), _id, _displayName, url, getMembershipType() == MembershipType.Standard);
        }

        public String getLibraryId(bool resolve)
        {
            lock (this)
            {
                // When the channel URL lies under the team URL, the channel's files are in the
                // team's library, so the team's library id is returned and the configuration is
                // not consulted.
                if (!_team.getUrl().isEmpty() && getUrl().urlStartsWith(_team.getUrl()))
                    return _team.getLibId();

                var res = _groupsInfo.getChannelLibraryId(_team.getId(), _id, _displayName);
                // Returns the stored id, which may be empty, when no resolving was asked for, when
                // an id is already stored, or when there is no URL to resolve from.
                if (!resolve || res.NotEmpty() || getUrl().isEmpty())
                    return res;

                try
                {
                    // Resolves the id from the URL through the team's social site and keeps the
                    // first id returned. Only a non-empty id is written back, so an unresolved
                    // channel is tried again on the next call with resolve set. The lock stays
                    // held during this call.
                    var objs = _team.getSocialSite().getObjectIdsFromUrl(getUrl());
                    res = objs.notEmpty() ? objs[0] : null;
                    if (res.NotEmpty())
                        _groupsInfo.setChannelLibraryId(_team.getId(), _id, _displayName, res);
                }
                catch(Exception ex)
                {
                    // The error is logged and the stored value read above is returned.
                    Logger.Error(ex, "Failed to resolve library url for channel '{0}/{1}'", _team.getDisplayName(), getDisplayName());
                }

                return res;
            }
        }

        public String getWebUrl()
        {
            return _webUrl;
        }


        #region Card Contents: Templates for sending Cards. 

        /// <summary>
        /// Placeholders are filled with string.Replace, because the literal JSON braces would make
        /// string.Format throw. {0} is the sender, {1} the subject, {2} the creation time, {3} the
        /// body snippet and {4} the email link. {5} takes the attachment rows, {6} the optional
        /// actions block, and {8} and {9} localized labels.
        /// </summary>
        private const string AdaptiveCardContentEmailTemplate = 
            "{\"$schema\":\"http://adaptivecards.io/schemas/adaptive-card.json\",\"type\":\"AdaptiveCard\",\"version\":\"1.0\",\"body\":[" +

                "{\"type\":\"ColumnSet\",\"columns\":[{\"type\":\"Column\",\"width\":\"auto\",\"items\":[{\"type\":\"Image\",\"url\":\"https://static2.sharepointonline.com/files/fabric/assets/item-types-fluent/48_1.5x/email.png\",\"size\":\"Small\",\"selectAction\":{\"type\":\"Action.OpenUrl\",\"url\":\"{4}\"}}]},{\"type\":\"Column\",\"width\":\"5px\", \"separator\": true,\"items\":[]},{\"type\":\"Column\",\"width\":\"stretch\",\"selectAction\":{\"type\":\"Action.OpenUrl\",\"url\":\"{4}\"},\"items\":[{\"type\":\"TextBlock\",\"text\":\"{1}\",\"weight\":\"Bolder\",\"wrap\":true},{\"type\":\"TextBlock\",\"spacing\":\"None\",\"text\":\"{8} {0}, {9} {2}\",\"isSubtle\":true,\"wrap\":true},{\"type\":\"TextBlock\",\"spacing\":\"Large\",\"text\":\"{3}\",\"isSubtle\":true,\"wrap\":true}]}]}{5}],{6}}";

        /// <summary>
        /// Used when there is no subject: the body holds only the attachment rows from {5}, and the
        /// actions block from {6} follows it.
        /// </summary>
        private const string AdaptiveCardContentFileTemplate =
            "{\"$schema\":\"http://adaptivecards.io/schemas/adaptive-card.json\",\"type\":\"AdaptiveCard\",\"version\":\"1.0\",\"body\":[{5}],{6}}";
 
        /// <summary>
        /// One attachment row. {0} is the link opened from both the icon and the title, {1} is the
        /// title text, and {2} is the icon image URL.
        /// </summary>
        private const string AttachemntTemplate =
            "{ \"type\": \"ColumnSet\", \"columns\": [ { \"type\": \"Column\", \"width\": \"auto\", \"items\": [ { \"type\": \"Image\", \"url\": \"{2}\", \"size\": \"Small\", \"selectAction\": { \"type\": \"Action.OpenUrl\", \"url\": \"{0}\" }, } ] },{\"type\":\"Column\",\"width\":\"5px\", \"separator\": true,\"items\":[]}, { \"type\": \"Column\", \"width\": \"stretch\", \"verticalContentAlignment\": \"center\", \"selectAction\": { \"type\": \"Action.OpenUrl\", \"url\": \"{0}\" }, \"items\": [ { \"type\": \"TextBlock\", \"text\": \"{1}\", \"weight\": \"Bolder\", \"wrap\": true } ] } ] }";

        private const string FileTypeImageUrlTemplate = "https://static2.sharepointonline.com/files/fabric/assets/item-types-fluent/48_1.5x/{0}.png";

        /// <summary>
        /// Puts the extra rows behind an Action.ShowCard button; {0} takes the rows and {1} the
        /// button title.
        /// </summary>
        private const string MoreAttachmentsTemplate = "\"actions\": [ { \"type\": \"Action.ShowCard\", \"title\": \"{1}\", \"card\": { \"type\": \"AdaptiveCard\", \"body\": [{0}], \"$schema\": \"http://adaptivecards.io/schemas/adaptive-card.json\" } } ]";

        /// <summary>
        /// Attachments past this count are not shown; a "..." row linking to the email is added
        /// instead.
        /// </summary>
        private const int CardMaxAttachments = 15;
        private const int CardMoreAttachmentsThreshold = 3; // Have a number of attachments on the card before needing to use the "more" ability.
        #endregion


        public bool sendAdaptiveCard(string text, EmailDetails details, string[][] attachmentsFilenames)
        {
            // Only the exact Environment.NewLine sequence becomes <br/>; other line breaks in the
            // text are left as they are.
            text = text.Replace(Environment.NewLine, "<br/>");
            
            String contentTemplate;

            // A null or empty subject selects the attachments-only card.
            if (string.IsNullOrEmpty(details.subject))
            {
                contentTemplate = AdaptiveCardContentFileTemplate;
            }
            else
            {
                contentTemplate = AdaptiveCardContentEmailTemplate;
            }

            string attachmentsStr = "";
            int idx;
            string fileName, fileUrl;
            string moreAttachments;
            string moreAttachmentsStr = "";

            if (!attachmentsFilenames.isEmptyOrNull())
            {
                // Each attachment entry is read as [0] title, [1] file type for the icon and [2]
                // link target. Only the first three entries go straight onto the card.
                for (idx = 0; idx < Math.Min(attachmentsFilenames.Length, CardMoreAttachmentsThreshold); idx++)
                {
                    fileName = MicrosoftGraphServices.escapeTextForCard(attachmentsFilenames[idx][2]);
                    fileUrl = FileTypeImageUrlTemplate.Replace("{0}", MicrosoftGraphServices.escapeTextForCard(attachmentsFilenames[idx][1]).ToLower());
                    // With the email template the rows follow the email's ColumnSet, so every row
                    // needs a leading comma. With the file template the first row opens the body
                    // and gets none: for example, two attachments and no subject give "row0,row1".
                    attachmentsStr += (!string.IsNullOrEmpty(details.subject) || (idx > 0)) ? "," : "";

                    attachmentsStr += AttachemntTemplate.Replace("{0}", fileName).Replace("{1}", MicrosoftGraphServices.escapeTextForCard(attachmentsFilenames[idx][0])).Replace("{2}", fileUrl);
                }
            }

            if (!attachmentsFilenames.isEmptyOrNull() && (attachmentsFilenames.Length > CardMoreAttachmentsThreshold))
            {
                moreAttachments = "";

                // Entries 3 to 14 go into the collapsible block, at most 12 rows. With 20
                // attachments, 3 rows appear on the card, 12 in the block, and the last 5 are left
                // out. This loop always runs at least once here, so the trim below always removes
                // a comma.
                for (idx = CardMoreAttachmentsThreshold; idx < Math.Min(attachmentsFilenames.Length, CardMaxAttachments); idx++)
                {
                    fileName = MicrosoftGraphServices.escapeTextForCard(attachmentsFilenames[idx][2]);
                    fileUrl = FileTypeImageUrlTemplate.Replace("{0}", MicrosoftGraphServices.escapeTextForCard(attachmentsFilenames[idx][1]).ToLower());

                    moreAttachments += AttachemntTemplate.Replace("{0}", fileName).Replace("{1}", MicrosoftGraphServices.escapeTextForCard(attachmentsFilenames[idx][0])).Replace("{2}", fileUrl);
                    moreAttachments += ",";
                }
                // Drops the comma added after the last row.
                moreAttachments = moreAttachments.Substring(0, moreAttachments.Length - 1);
                // Adds the "..." row when the list was cut off, that is, with more than 15
                // attachments.
                if (attachmentsFilenames.Length > CardMaxAttachments)
                {
                    // This row's {7} is filled later by the content replacement with the email web
                    // link, which works because {6} is substituted before {7}.
                    moreAttachments += ",{ \"type\": \"ColumnSet\", \"columns\": [ { \"type\": \"Column\", \"width\": \"stretch\", \"separator\": true, \"verticalContentAlignment\": \"center\", \"selectAction\": { \"type\": \"Action.OpenUrl\", \"url\": \"{7}\" }, \"items\": [ { \"type\": \"TextBlock\", \"text\": \"...\", \"weight\": \"Bolder\", \"wrap\": true } ] } ] }";
                }

                moreAttachmentsStr = MoreAttachmentsTemplate.Replace("{0}", moreAttachments).Replace("{1}", DisplayStrings.ShowHideAttachments);
            }

            string mentionsJson = getMentionsJSON(details.mentioned, _id);

            // The sender, subject and snippet are escaped for the card, while createdAt and the
            // web link are inserted as given.
            String content = contentTemplate.Replace("{0}", MicrosoftGraphServices.escapeTextForCard(details.from))
                .Replace("{1}", MicrosoftGraphServices.escapeTextForCard(details.subject)).Replace("{2}", details.createdAt)
                .Replace("{3}", MicrosoftGraphServices.escapeTextForCard(details.bodySnippet))
                .Replace("{4}", details.getWebLink())
                .Replace("{5}", attachmentsStr)
                .Replace("{6}", moreAttachmentsStr)
                .Replace("{7}", details.getWebLink())
                .Replace("{8}", DisplayStrings.SentBy)
                .Replace("{9}", DisplayStrings.at);

            return MicrosoftGraphServices.sendAdaptiveCardToTeamChannel(_clientId, _team.getId(), _id, _displayName, text, content, mentionsJson);
        }

        private string getMentionsJSON(ISharingAssignment[] mentioned, string channelId)
        {
            var jsonArrayValues = ExtJson.CreateJsonObj();

            var mentions = new List<IDictionary<string, object>>();

            // A null list still produces a mentions array, only an empty one.
            if (mentioned == null)
            {
                jsonArrayValues.Add("mentions", new object[] { });
                return ExtJson.toJsonArrayString(jsonArrayValues, "mentions");
            }

            // Each mention's id is its position in the input array, so skipped entries leave gaps:
            // types 1, 9, 2 give ids 0 and 2. Type 1 is a user, 2 a channel and 3 a team; any
            // other type is skipped.
            for (int i = 0; i < mentioned.Length; i++)
            {
                ISharingAssignment item = mentioned[i];
                switch (item.PrincipalType)
                {
                    case 1:
                        mentions.Add(createUserMention(i, item.Id, item.Title));
                        break;

                    case 2:
                        mentions.Add(createTeamOrChannelMention(i, item.Id, item.Title, false));
                        break;
                    case 3:
                        mentions.Add(createTeamOrChannelMention(i, item.Id, item.Title, true));
                        break;

                    default:
                        break;
                }
            }

            jsonArrayValues.Add("mentions", mentions.ToArray());

            return ExtJson.toJsonArrayString(jsonArrayValues, "mentions");
        }

        /// <summary>
        /// Creates a mention JSON parameter for consumption. The difference between Team and Channel is the conversation identity type.
        /// </summary>
        /// <param name="isTeam">True if team; false if channel</param>
        public static IDictionary<string, Object> createTeamOrChannelMention(int id, string channelId, string text, bool isTeam)
        {
            // Builds {id, mentionText, mentioned: {conversation: {id, displayName,
            // conversationIdentityType}}}, with the @odata.type annotation placed next to the
            // identity type.
            var jValue = ExtJson.CreateJsonObj();
            jValue[IdKey] = id;
            jValue["mentionText"] = text;

            var mentioned = ExtJson.CreateJsonObj(jValue, "mentioned");
            var conversation = ExtJson.CreateJsonObj(mentioned, "conversation");

            conversation[IdKey] = channelId;
            conversation[DisplayNameKey] = text;

            conversation["conversationIdentityType@odata.type"] = "#Microsoft.Teams.GraphSvc.conversationIdentityType";
            conversation["conversationIdentityType"] = isTeam ? "team" : "channel";
            return jValue;
        }

        /// <summary>
        /// Creates a mention JSON parameter for consumption.
        /// </summary>
        /// <param name="id">A unique ID, typically zero-based</param>
        public static IDictionary<string, Object> createUserMention(int id, string userId, string text)
        {
            // Same shape as a team or channel mention, but with a user object whose identity type
            // is "aadUser".
            var jValue = ExtJson.CreateJsonObj();
            jValue[IdKey] = id;
            jValue["mentionText"] = text;

            var mentioned = ExtJson.CreateJsonObj(jValue, "mentioned");
            var conversation = ExtJson.CreateJsonObj(mentioned, "user");

            conversation[IdKey] = userId;
            conversation[DisplayNameKey] = text;

            conversation["userIdentityType"] = "aadUser";
            return jValue;
        }


        #region IOffice365TeamChannel
        public IChannelMemeber[] getChannelMembers()
        {
            lock (this)
            {
                // The fetch runs while the lock is held; a channel that returned no members is
                // fetched again on every call.
                if (_channelMembers == null || _channelMembers.Length == 0)
                {
                    var res = MicrosoftGraphServices.GetChannelMembers(_clientId, _team.getId(), _id);
                    _channelMembers = parseMembers(res);
                }
                return _channelMembers;
            }
        }

        private IChannelMemeber[] parseMembers(String res)
        {
            var result = new List<IChannelMemeber>();
            var jo = ExtJson.readJson(res);
            // Members come from the response's "value" array; each one supplies its display name,
            // email, membership id and user id.
            var members = ExtJson.getArray(jo, "value");
            foreach (IDictionary<string, object> member in members)
            {
                result.Add(new ChannelMember(this, ExtJson.getString(member, DisplayNameKey), ExtJson.getString(member, EmailKey), ExtJson.getString(member, IdKey), ExtJson.getString(member,"userId")));
            }

            return result.toArray();
        }
        #endregion
    }

    /// <summary>
    /// Holds one channel member as parsed from the members response, linked back to the channel it
    /// was read from.
    /// </summary>
    internal class ChannelMember : IChannelMemeber
    {
        private IOffice365TeamChannel _channel;
        private string _userId;
        private string _displayName;
        private string _emailAddress;
        private string _id;

        public ChannelMember(IOffice365TeamChannel channel, string displayName, string emailAddress, string id, string userId)
        {
            _channel = channel;
            _displayName = displayName;
            _emailAddress = emailAddress;
            _id = id;
            _userId = userId;
        }

        public IOffice365TeamChannel getChannel()
        {
            return _channel;
        }

        public string getDisplayName()
        {
            return _displayName;
        }

        public string getEmailAddress()
        {
            return _emailAddress;
        }

        public string getId()
        {
            return _id;
        }

        public string getUserId()
        {
            return _userId;
        }
    }

    public static class MicrosoftGraphServicesManager
    {
        public static void setProxyData(SiteWebProxyData proxyData)
        {
            // Connectivity.Proxy is static, so the proxy applies to every later request made
            // through Connectivity.
            Connectivity.Proxy = SPSiteFactory.GetWebProxy(proxyData);
        }
    }
}
