/*
 * Reads and changes SharePoint user profiles, colleagues, status and quick links through the
 * site's profile service. Lookups from an email address or an account name to a profile link go
 * through the site's query manager. Profiles fetched by name become SPUserProfile objects whose
 * property arrays have the SPSSITEERROR marker replaced by null. The current user's profile is
 * fetched lazily and cached. Colleague and property updates first read its SPAccountName, so a
 * current user profile must be available. Colleague records are wrapped in the nested
 * ColleagueUserProps adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.Profile;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;
using java.util;
using ContactData = com.daltedor.sharepoint.services.Profile.ContactData;
using MembershipData = com.daltedor.sharepoint.services.Profile.MembershipData;
using Privacy = com.daltedor.sharepoint.services.Profile.Privacy;
using PropertyData = com.daltedor.sharepoint.services.Profile.PropertyData;
using QuickLinkData = com.daltedor.sharepoint.services.Profile.QuickLinkData;
using ValueData = com.daltedor.sharepoint.services.Profile.ValueData;

namespace com.daltedor.contentlibrary.sharepoint {
    partial class SPUserProfileManager : UserProfileManager {
        /// <summary>
        /// The marker that filterErrorValues replaces with null in every property array.
        /// </summary>
        private const string SPS_SITE_ERROR = "SPSSITEERROR";

        /// <summary>
        /// Exposes one colleague record as user properties; each value is read from the record on
        /// every call, and unknown names give null.
        /// </summary>
        private class ColleagueUserProps : ContentUserProperties {
            private readonly ContactData _colleague;
            private readonly ContentSite _site;
            private readonly DateTime _creationTime;

            public ColleagueUserProps(ContentSite site, ContactData colleage) {
                _site = site;
                _colleague = colleage;
                _creationTime = DateTime.Now.ToUniversalTime();
            }

            public object getCreationTime() {
                return _creationTime;
            }

            public int getPriority() {
                // Priority 50, against 10 for search-result profiles.
                return 50;
            }

            private String getStringProperty(string name) {
                switch(name) {
                    case "AccountName":
                        return _colleague.AccountName;
                    case "UserId":
                        return _colleague.UserProfileID.ToString();
                    case "email":
                        return _colleague.Email;
                    case "DisplayName":
                        return _colleague.Name;
                    case "Group":
                        return _colleague.Group;
                    case "Privacy":
                        // Privacy is returned as its enum number in text form.
                        return Convert.ToString((int)_colleague.Privacy);
                    case "IsInWorkGroup":
                        // Convert gives the bool as "True" or "False".
                        return Convert.ToString(_colleague.IsInWorkGroup);
                    default:
                        return null;
                }
            }

            public UserProperty getUserProperty(string name) {
                return UserProperty.create(name, getStringProperty(name), UserPropertyType.String);
            }

            public string getGroup() {
                return getStringProperty("Group");
            }

            public string getMetaProperty(String key) {
                switch(key) {
                    case "Provider":
                        return "SharePoint";
                    default:
                        return null;
                }
            }

            public ContentSite getSite() {
                return _site;
            }

            public override string ToString() {
                return getStringProperty("DisplayName");
            }
        }

        protected readonly SPSite _site;
        /// <summary>
        /// Cache for getCurrentUser. It stays null while lookups fail, so each call retries until
        /// one succeeds; resetCurrentUser forces a new fetch.
        /// </summary>
        private UserProfile _currentUser;
        private readonly SharePointConnection.ProfileService _profileService;
        private readonly com.daltedor.contentlibrary.sharepoint.Search.QueryManagers.SPQueryManager _queryManager;

        internal SPUserProfileManager(SPSite site) {
            _site = site;
            // The cast requires the site's query manager to be an SPQueryManager; any other type
            // makes construction throw InvalidCastException.
            _queryManager = (com.daltedor.contentlibrary.sharepoint.Search.QueryManagers.SPQueryManager)site.getQueryManager();
            _profileService = _site.getConnection(true).Profile;
        }

        /// <summary>
        /// Each property maps to an array of its raw values; Add throws ArgumentException if the
        /// service returns the same property name twice.
        /// </summary>
        static Dictionary<string, object> getRawProperties(IEnumerable<PropertyData> arrPropsData) {
            var props = new Dictionary<String, object>(10);

            foreach(var p in arrPropsData) {
                props.Add(p.Name,
                          p.Values.ConvertAll<ValueData, object>(pv => pv.Value).toArray()
                          );
            }
            return props;
        }

        static Dictionary<String, object> getProperties(IEnumerable<PropertyData> arrPropsData) {
            var props = getRawProperties(arrPropsData);
            // Markers are cleared in place, inside the arrays that the dictionary already holds.
            filterErrorValues(props);
            return props;
        }

        static void filterErrorValues(Dictionary<String, object> props) {
            foreach(var prop in props.Values) {
                var values = prop as object[];
                // Values that are not object arrays are left alone; inside an array, only elements
                // equal to the SPSSITEERROR string are set to null.
                if(values == null) continue;
                for(int i = 0; i < values.Length; i++)
                    if(SPS_SITE_ERROR.Equals(values[i]))
                        values[i] = null;
            }
        }

        public IListEntry updateStatus(string status, string updatesUri) {
            // The updates URI is not used and no entry is returned; the status goes to the
            // overridable updateStatus.
            updateStatus(status);
            return null;
        }

        public UserProfile getUserProfileByName(string accountName) {
            // Any exception from the service or the query manager is logged at debug level and
            // turned into a null result.
            try {
                var props = _profileService.GetUserProfileByName(accountName);
                var accName = getAccountName(props);
                // The profile link comes from the account name the service reports, not from the
                // name that was passed in.
                string profileLink = _queryManager.getProfileLinkFromAccountName(accName);
                return new SPUserProfile(_site, getProperties(props), profileLink);
            } catch(Exception ex) {
                Logger.Debug(ex, "GetUserProfileByName({0}) failed", accountName);
                return null;
            }
        }

        public IMembership[] GetUserMemberships(string fullAccountName) {
            // Unlike the profile lookup, service errors here are not caught and reach the caller.
            MembershipData[] data = _profileService.GetUserMemberships(fullAccountName);
            var res = new IMembership[data.Length];
            for(int i = 0; i < res.Length; i++)
                res[i] = new GroupMembership(data[i]);
            return res;
        }

        public object getProperty(String name, String propName) {
            var props = _profileService.GetUserProfileByName(name);
            if(null == props) return null;
            return getProperty(props, propName);
        }

        public string getStringProperty(String name, String propName) {
            var res = getProperty(name, propName);
            return res == null ? null : res.ToString();
        }

        internal static object getProperty(PropertyData[] props, string propName) {
            // Names compare exactly and case-sensitively. A property with no values is skipped,
            // and only its first value is returned, without the SPSSITEERROR filtering that
            // getProperties applies.
            foreach(var prop in props)
                if(prop.Name == propName && prop.Values.Length > 0)
                    return prop.Values[0].Value;
            return null;
        }

        internal static string getAccountName(PropertyData[] props) {
            var res = getProperty(props, "AccountName");
            return res == null ? null : res.ToString();
        }

        internal static string getPersonalSpace(PropertyData[] props) {
            var res = getProperty(props, "PersonalSpace");
            return res == null ? null : res.ToString();
        }

        public UserProfile getUserProfileByEmail(String email) {
            var accountName = _queryManager.getAccountNameFromEmail(email);
            // An email that the query manager can't map to an account gives null without calling
            // the profile service.
            return CultureUtils.NotEmpty(accountName) ? getUserProfileByName(accountName) : null;
        }

        public UserProperties[] getColleagues() {
            var cur = getCurrentUser();
            // Checking the current user first lets a missing profile return an empty array instead
            // of calling the service.
            if(cur == null) return new UserProperties[0];

            var data = _profileService.GetUserColleagues(getCurrentUserSPAccountName());
            var res = new UserProperties[data.Length];
            for(int i = 0; i < res.Length; i++)
                res[i] = new ColleagueUserProps(_site, data[i]);
            return res;
        }

        private string getCurrentUserSPAccountName() {
            var current = getCurrentUser();
            var prop = current.getUserProperty("SPAccountName");
            // Requires a non-null current user and casts the SPAccountName value to string.
            return prop != null ? (string)prop.getValue() : null;
        }

        public UserProfile getCurrentUser() {
            return _currentUser ?? resetCurrentUser();
        }

        internal UserProfile resetCurrentUser() {
            // An empty account name is what the current-user lookup sends; a failed lookup stores
            // null, so the next getCurrentUser tries again.
            return _currentUser = getUserProfileByName(string.Empty);
        }

        public string getProfileViewUrl(string userid, string email) {
            throw new Exception("The method or operation is not implemented.");
        }

        public UserProperties addColleague(string colleagueAccountName, string group, int privacy, bool isInWorkGroup) {
            // privacy is cast straight to the service's Privacy enum, so it must be one of that
            // enum's numeric values.
            var data = _profileService.AddColleague(getCurrentUserSPAccountName(), colleagueAccountName, group, (Privacy)privacy, isInWorkGroup);
            return new ColleagueUserProps(_site, data);
        }

        /// <summary>
        /// SharePoint sends no invitations: the person joins the current user's colleagues at once,
        /// public, in the default group and outside the work group; the message is not delivered.
        /// </summary>
        public UserProperties inviteColleague(UserProfile2 profile, string inviteMessage) {
            return addColleague(profile.getAccountName(), null, (int)Privacy.Public, false);
        }

        /// <summary>
        /// Colleagues need no acceptance on SharePoint, so the entry stays as it is.
        /// </summary>
        public UserProperties acceptInvitation(UserProperties colleague) {
            return colleague;
        }

        public void removeColleague(UserProperties colleague) {
            // For a ColleagueUserProps entry, AccountName comes from the colleague record.
            var accountName = (string)colleague.getUserProperty("AccountName").getValue();
            _profileService.RemoveColleague(getCurrentUserSPAccountName(), accountName);
        }

        public string[] getColleaguesGroups() {
            var res = new List<string>();
            var colleagues = getColleagues();
            // The cast works because getColleagues fills its array only with ColleagueUserProps.
            // Groups keep the order in which they are first seen, and a null group can appear
            // once.
            foreach(ColleagueUserProps colleague in colleagues) {
                var group = colleague.getGroup();
                if(!res.Contains(group)) {
                    res.Add(group);
                }
            }
            return res.ToArray();
        }

        public virtual void updateStatus(string status) {
            // The status is written to the current user's SPS-StatusNotes profile property.
            setUserProperty("SPS-StatusNotes", status);
        }

        public object getUserProperty(string propName) {
            // A null account name is passed to the service lookup; the result is the first value
            // of propName, or null.
            return getProperty((string)null, propName);
        }

        public void setUserProperty(string propName, object propVal) {
            // Sends a single property, with one value and marked as changed, for the current
            // user's account.
            var value = new ValueData {
                                          Value = propVal
                                      };
            PropertyData propToUpdate = new PropertyData {
                                                             Name = propName,
                                                             Values = new[] {
                                                                               value
                                                                           },
                                                             IsValueChanged = true
                                                         };
            _profileService.ModifyUserPropertyByAccountName(getCurrentUserSPAccountName(), new[] {
                                                                                                      propToUpdate
                                                                                                  });
        }

        public ContentLink[] getUserLinks(string accountName) {
            var res = _profileService.GetUserLinks(accountName);
            // A null reply from the service gives null rather than an empty array.
            if(res == null) {
                return null;
            }
            var result = new ContentLink[res.Length];
            for(int i = 0; i < res.Length; i++) {
                result[i] = createLink(res[i]);
            }
            return result;
        }

        private ContentLink createLink(QuickLinkData data) {
            return new ContentLink(data.Url, data.Name, data.ID.ToString(), data.Group);
        }

        private ContentLink AddLink(string accountName, string name, string url, string group) {
            // New links are always created with public privacy.
            var link = _profileService.AddLink(accountName, name, url, group, Privacy.Public);
            return createLink(link);
        }

        private void UpdateLink(string accountName, string name, string url, string group, int id) {
            // The link is written with the given id and public privacy.
            var link = new QuickLinkData {
                                             Group = group,
                                             ID = id,
                                             Name = name,
                                             Url = url,
                                             Privacy = Privacy.Public
                                         };
            _profileService.UpdateLink(accountName, link);
        }

        public void removeLink(string accountName, int id) {
            _profileService.RemoveLink(accountName, id);
        }

        public ContentLink updateOrAddLink(string accountName, ContentLink link) {
            if(null == link) return null;

            // A link with a null or empty id is added; the returned link is built from the
            // service's reply, so it carries the id the service assigned.
            if(string.IsNullOrEmpty(link.getId())) {
                return AddLink(accountName, link.getTitle(), link.getUrl(), link.getGroup());
            }
            try {
                // The id must parse as Int32; a conversion failure is not caught here.
                UpdateLink(accountName, link.getTitle(), link.getUrl(), link.getGroup(), Convert.ToInt32(link.getId()));
                return link;
            } catch(SharePointException ex) {
                // Only a SharePointException with this exact error code turns the update into an
                // add; any other SharePointException is rethrown.
                if(ex.ErrorCode == -2146233087) return AddLink(accountName, link.getTitle(), link.getUrl(), link.getGroup());
                throw;
            }
        }

        public void updateServerWithLinks(string accountName, ContentLink[] changed, String[] removed) {
            // Removals run before changes. Each removed id goes through int.Parse, so a
            // non-numeric id throws before any changed link is sent.
            foreach(var id in removed) {
                removeLink(accountName, int.Parse(id));
            }
            foreach(var link in changed) {
                updateOrAddLink(accountName, link);
            }
        }
    }
}
