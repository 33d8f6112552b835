/*
 * Wraps a dictionary of profile properties as a user profile of a content site. Most getters read
 * the first value of a named property, HTML-decoded. Multi-valued fields are joined with ", ". The
 * display name falls back from preferred name to first and last name, then to account name.
 * getUserProperty maps requested names onto these getters and otherwise joins the raw property.
 * Group memberships are fetched lazily from the site's user profile manager and cached in the
 * instance; resolve triggers that fetch ahead of time.
 */
namespace com.daltedor.contentlibrary.sharepoint
{
    using com.daltedor.social;
    using System;
    using System.Collections.Generic;
    using System.Web;

    internal class SPUserProfile : ListEntryBase, UserProfile, IListEntry, ContentUserProperties, UserProperties
    {
        /// <summary>
        /// Property name under which getUserProperty returns the value of the AccountName property.
        /// </summary>
        public const string SPAccountNameProperty = "SPAccountName";
        private readonly ContentSite _spSite;
        private readonly string _profileURL;
        /// <summary>
        /// Holds null until a membership lookup returns a non-null result.
        /// </summary>
        private IMembership[] _memberships;
        private readonly DateTime _creationTime;

        public SPUserProfile(ContentSite spSite, Dictionary<string, object> props, string profileURL)
            : base(props)
        {
            // Renames the Title entry of the caller's dictionary to JobTitle, so getJobTitle reads
            // it; this runs after the base constructor has been given the same dictionary.
            if (props.ContainsKey("Title"))
            {
                props["JobTitle"] = props["Title"];
                props.Remove("Title");
            }
            _spSite = spSite;
            _profileURL = profileURL;
            // Stamped in UTC when this wrapper is built, not read from the profile data.
            _creationTime = DateTime.Now.ToUniversalTime();
        }

        public object getCreationTime()
        {
            return _creationTime;
        }

        public override string getId()
        {
            // Uses the UserProfile_GUID property and falls back to ACCOUNTNAME only when the GUID
            // is absent, so two profiles differ in id kind depending on which property was
            // supplied.
            return getProperty("UserProfile_GUID", null) ?? getProperty("ACCOUNTNAME", null);
        }

        public override string getTitle()
        {
            return getDisplayName();
        }

        public string getPersonalSpace()
        {
            return getProperty("PersonalSpace", null);
        }
        public string getFirstName()
        {
            return getProperty("FirstName", null);
        }
        public string getLastName()
        {
            return getProperty("LastName", null);
        }
        public string getAccountName()
        {
            string accountName = getProperty("AccountName", null);
            return accountName;
        }
        private string getSPAccountName()
        {
            return getProperty("AccountName", null);
        }
        /// <summary>
        /// Example: an empty PreferredName with FirstName "Ann" and no LastName formats to "Ann ",
        /// which Trim reduces to "Ann"; with neither name set the result is "", so the account name
        /// is used.
        /// </summary>
        public string getDisplayName()
        {
            string displayName = getProperty("PreferredName", null);
            if (String.IsNullOrEmpty(displayName))
            {
                displayName = String.Format("{0} {1}", getProperty("FirstName", null), getProperty("LastName", null)).Trim();
            }
            if (String.IsNullOrEmpty(displayName))
            {
                displayName = getProperty("AccountName", null);
            }
            return displayName;
        }

        public string getWorkEmail()
        {
            return getProperty("WorkEmail", null);
        }

        public string getPictureURL()
        {
            return getURL(getProperty("PictureURL", null));
        }

        public string getWorkPhone()
        {
            return getProperty("WorkPhone", null);
        }

        /// <summary>
        /// Return values are discarded; calling getMemberships fills the cache so a later
        /// GroupMembership request can reuse the stored result.
        /// </summary>
        public void resolve()
        {
            getMemberships();
            getWorkEmail();
        }

        public string getMobilePhone()
        {
            return getProperty("CellPhone", null);
        }

        public string getAboutMe()
        {
            return getProperty("AboutMe", null);
        }

        public string getSkills()
        {
            return getJoinedProperty("SPS-Skills", ", ", null);
        }

        public string getResponsibilities()
        {
            return getJoinedProperty("SPS-Responsibility", ", ", null);
        }

        public string getInterests()
        {
            return getJoinedProperty("SPS-Interests", ", ", null);
        }

        public string getDepartment()
        {
            return getProperty("Department", null);
        }

        public string getOffice()
        {
            return getProperty("Office", null);
        }

        public string getJobTitle()
        {
            return getProperty("JobTitle", null);
        }

        /// <summary>
        /// Reads the base class's value array and uses only element 0; a missing, empty or
        /// null-first array yields defaultValue, and an entity such as "A &amp;amp; B" is returned
        /// as "A &amp; B".
        /// </summary>
        public string getProperty(string name, string defaultValue)
        {
            var values = getProperty(name);
            if (values == null || values.Length == 0 || values[0] == null)
            {
                return defaultValue;
            }
            else
            {
                return HttpUtility.HtmlDecode(Convert.ToString(values[0]));
            }
        }

        /// <summary>
        /// Answers only the Provider and IsSocial keys with fixed strings; every other key gives
        /// null.
        /// </summary>
        public string getMetaProperty(string key)
        {
            switch (key)
            {
                case "Provider":
                    return "SharePoint";
                case "IsSocial":
                    return "true";
            }
            return null;
        }

        public ContentSite getSocialServerSite()
        {
            return _spSite;
        }

        /// <summary>
        /// Unlike getProperty, null elements are kept and become empty strings, so ["a", null, "b"]
        /// yields "a, , b". Decoding runs once on the joined text.
        /// </summary>
        public string getJoinedProperty(string name, string separator, string defaultValue)
        {
            var values = getProperty(name);
            if (values == null || values.Length == 0)
            {
                return defaultValue;
            }
            else
            {
                var strList = new List<string>();
                foreach (var o in values)
                {
                    strList.Add(Convert.ToString(o));
                }
                return HttpUtility.HtmlDecode(String.Join(separator, strList.ToArray()));
            }
        }

        public string getProfileURL()
        {
            return getURL(_profileURL);
        }

        private string getURL(string origURL)
        {
            if (origURL != null)
            {
                // The site is cast to ContentNode to get its base URL; a site object that is not a
                // ContentNode makes this throw.
                var url = ((ContentNode)_spSite).getUrl();
                if (origURL.StartsWith(url))
                {
                    if (origURL.Length > url.Length && origURL[url.Length] == ':')
                    {
                        var slash = origURL.IndexOf("/", url.Length);
                        origURL = url + (slash >= 0 ? origURL.Substring(slash) : String.Empty);
                    }
                }
            }
            return origURL;
        }

        public string getSipAddress()
        {
            return getProperty("SPS-SipAddress", null);
        }

        public ContentSite getSite()
        {
            return _spSite;
        }

        public int getPriority()
        {
            return 0;
        }

        /// <summary>
        /// Dispatches a requested property name to the matching getter and tags it with a type; the
        /// email and SipAddress values are tagged as EMail, and the URL getters as Url.
        /// </summary>
        public UserProperty getUserProperty(string name)
        {
            switch (name)
            {
                case SPAccountNameProperty:
                    // Returns the same value as the AccountName case, exposed under the
                    // SPAccountName name.
                    return UserProperty.create(name, getSPAccountName(), UserPropertyType.String);

                case "UserId":
                    return UserProperty.create(name, getId(), UserPropertyType.String);
                case "AccountName":
                    return UserProperty.create(name, getAccountName(), UserPropertyType.String);
                case "email":
                    return UserProperty.create(name, getWorkEmail(), UserPropertyType.EMail);
                case "DisplayName":
                    return UserProperty.create(name, getDisplayName(), UserPropertyType.String);
                case "Department":
                    return UserProperty.create(name, getDepartment(), UserPropertyType.String);
                case "MobilePhone":
                    return UserProperty.create(name, getMobilePhone(), UserPropertyType.String);
                case "WorkPhone":
                    return UserProperty.create(name, getWorkPhone(), UserPropertyType.String);
                case "OfficePhone":
                    return UserProperty.create(name, getOffice(), UserPropertyType.String);
                case "SipAddress":
                    return UserProperty.create(name, getSipAddress(), UserPropertyType.EMail);
                case "JobTitle":
                    return UserProperty.create(name, getJobTitle(), UserPropertyType.String);
                case "PictureUrl":
                    return UserProperty.create(name, getPictureURL(), UserPropertyType.Url);
                case "ProfileUrl":
                    return UserProperty.create(name, getProfileURL(), UserPropertyType.Url);
                case "AboutMe":
                    return UserProperty.create(name, getAboutMe(), UserPropertyType.String);
                case "Interests":
                    return UserProperty.create(name, getInterests(), UserPropertyType.String);
                case "PersonalSpace":
                    return UserProperty.create(name, getPersonalSpace(), UserPropertyType.Url);
                case "Skills":
                    return UserProperty.create(name, getSkills(), UserPropertyType.String);
                case "GroupMembership":
                    return UserProperty.create(name, getMemberships(), UserPropertyType.Memberships);
                // Any unlisted name is treated as a raw profile property and joined, so unknown
                // names yield a property whose value is null rather than an error.
                default:
                    return UserProperty.create(name, getJoinedProperty(name, ", ", null), UserPropertyType.String);
            }
        }

        /// <summary>
        /// Lookups go by account name. Any exception is swallowed and leaves the cache null. A null
        /// result from the manager also stays uncached. Either way, every later call tries the
        /// manager again, and callers may receive null.
        /// </summary>
        private IMembership[] getMemberships()
        {
            if (null == _memberships)
            {
                try
                {
                    _memberships = _spSite.getUserProfileManager().GetUserMemberships(getAccountName());
                }
                catch (Exception)
                {
                }
            }
            return _memberships;
        }
        /// <summary>
        /// Shows the same fallback chain as getDisplayName, so it can return null when no name
        /// property is set.
        /// </summary>
        public override string ToString()
        {
            return getDisplayName();
        }
    }
}
