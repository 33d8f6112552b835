/*
 * Turns one SharePoint search result into a user profile. Name and value pairs come from XML child
 * nodes or are copied from a dictionary into a case-insensitive property map, and each getter
 * reads that map by a fixed key. Missing keys come back as null rather than as an error. URL
 * properties pass through getURL, which rewrites a personal-site address that has a colon right
 * after the site URL and then escapes the result through Uri. getUserProperty maps well-known
 * names onto the typed getters, so each value carries a matching UserPropertyType.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint {
    partial class SPSearchResultUserProfile : UserProfile, ContentUserProperties {
        /// <summary>
        /// Supplies the base URL that getURL compares against, and is returned as both the social
        /// server site and the entry's site.
        /// </summary>
        private readonly ContentSite _spSite;
        /// <summary>
        /// Captured in UTC when the XML constructor runs; the dictionary constructor does not set
        /// it.
        /// </summary>
        private readonly DateTime _creationTime;
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "ACCOUNTNAME" and "AccountName" reach the same
        /// entry.
        /// </summary>
        private readonly Dictionary<string, string> _properties;

        public SPSearchResultUserProfile(ContentSite spSite, XmlNode propertiesNode, XmlNamespaceManager namespaceManager) {
            _spSite = spSite;
            _creationTime = DateTime.Now.ToUniversalTime();
            // Capacity is the child count; this is only a size hint, because skipped or repeated
            // names leave fewer entries.
            _properties = new Dictionary<string, string>(propertiesNode.ChildNodes.Count, StringComparer.OrdinalIgnoreCase);
            foreach(XmlNode node in propertiesNode.ChildNodes) {
                var nameNode = node.SelectSingleNode("ns:Name", namespaceManager);
                var valueNode = node.SelectSingleNode("ns:Value", namespaceManager);
                // A child that lacks either a Name or a Value element is skipped.
                if(nameNode != null && valueNode != null) {
                    // Assignment through the indexer means a later child with the same name, in
                    // any letter case, overwrites the earlier value.
                    _properties[nameNode.InnerText] = valueNode.InnerText;
                }
            }
        }

        public SPSearchResultUserProfile(ContentSite spSite, Dictionary<string, string> properties) {
            _spSite = spSite;
            // Copying into a new case-insensitive map leaves the caller's dictionary as it was;
            // source keys that differ only by case make this constructor throw ArgumentException.
            _properties = new Dictionary<string, string>(properties, StringComparer.OrdinalIgnoreCase);
        }

        public object getCreationTime() {
            return _creationTime;
        }

        /// <summary>
        /// TryGetValue leaves value null when the key is absent, so every getter built on this
        /// returns null for a missing property.
        /// </summary>
        private string getPropertyInternal(string propertyName) {
            string value;
            _properties.TryGetValue(propertyName, out value);
            return value;
        }

        public string getId() {
            // Prefers the profile GUID and falls back to the account name only when no GUID key
            // exists; the case-insensitive map also matches "AccountName".
            return getPropertyInternal("UserProfile_GUID") ?? getPropertyInternal("ACCOUNTNAME");
        }

        public string getJobTitle() {
            return getPropertyInternal("JobTitle");
        }

        public string getMobilePhone() {
            return getPropertyInternal("MobilePhone");
        }

        public string getAccountName() {
            var value = getPropertyInternal("AccountName");
            return value;
        }

        public string getPersonalSpace() {
            // The map is not consulted, so the PersonalSpace user property built from this is
            // always null.
            return null;
        }

        public string getFirstName() {
            return getPropertyInternal("FirstName");
        }

        public string getLastName() {
            return getPropertyInternal("LastName");
        }

        public string getDisplayName() {
            var preferredName = getPropertyInternal("PreferredName");
            // When CultureUtils.NotEmpty rejects PreferredName, the Title property is used
            // instead; getTitle and ToString both go through here.
            return CultureUtils.NotEmpty(preferredName) ? preferredName : getPropertyInternal("Title");
        }

        public string getWorkEmail() {
            return getPropertyInternal("WorkEmail");
        }

        public string getPictureURL() {
            return getURL(getPropertyInternal("PictureURL"));
        }

        public string getWorkPhone() {
            return getPropertyInternal("WorkPhone");
        }

        /// <summary>
        /// All properties are already in the map when the object is built, so there is nothing to
        /// fetch.
        /// </summary>
        public void resolve() {
        }

        public string getAboutMe() {
            return getPropertyInternal("AboutMe");
        }

        public string getSkills() {
            return getPropertyInternal("skills");
        }

        public string getResponsibilities() {
            return getPropertyInternal("responsibility");
        }

        public string getInterests() {
            return getPropertyInternal("interests");
        }

        public string getDepartment() {
            return getPropertyInternal("Department");
        }

        public string getOffice() {
            return getPropertyInternal("Officenumber");
        }

        public string getProperty(string name, string defaultValue) {
            // defaultValue is returned only when the key is absent; a stored empty string is
            // returned as it is.
            return getPropertyInternal(name) ?? defaultValue;
        }

        public string getJoinedProperty(string name, string separator, string defaultValue) {
            // Each stored value is a single string, so separator is not applied and the result is
            // the same as getProperty.
            return getProperty(name, defaultValue);
        }

        public ContentSite getSocialServerSite() {
            return _spSite;
        }

        public string getTitle()
        {
            return getDisplayName();
        }

        public string[] getPropertyNames() {
            // Keys are copied in the dictionary's enumeration order into a new array, so changing
            // the array does not touch the map.
            var res = new string[_properties.Count];
            _properties.Keys.CopyTo(res, 0);
            return res;
        }

        public object[] getProperty(string propertyName) {
            string value = getProperty(propertyName, null);
            // A found value is wrapped in a one-element array; an absent key gives null, not an
            // empty array.
            return value == null ? null : new object[] {value};
        }

        public object getSimpleProperty(string propertyName) {
            throw new Exception("The method or operation is not implemented.");
        }

        public object[][] getProperties(string[] propertyNames) {
            throw new Exception("The method or operation is not implemented.");
        }

        public string getStringProperty(string name) {
            return getProperty(name, null);
        }

        /// <summary>
        /// The entry's address is the profile page.
        /// </summary>
        public string getUrl() {
            return getProfileURL();
        }

        public string getProfileURL() {
            return getURL(getPropertyInternal("PATH"));
        }

        /// <summary>
        /// Null or empty input gives null. Example: with site URL S, S + ":1234/personal/x" becomes
        /// S + "/personal/x", and S + ":1234" with no slash becomes S alone. Uri then returns the
        /// escaped absolute form, and a value that is not an absolute URI makes the Uri constructor
        /// throw UriFormatException.
        /// </summary>
        private string getURL(string origUrl) {
            if (string.IsNullOrEmpty(origUrl)) return null;

            // fix bad url for personal sites
            var siteUrl = _spSite.getUrl();
            if (origUrl.StartsWith(siteUrl)) {
                // The length check skips the indexer when origUrl equals siteUrl exactly, because
                // there is no character at that position.
                if (origUrl.Length > siteUrl.Length && origUrl[siteUrl.Length] == ':') {
                    // The search starts at the colon, so it finds the first slash after the colon
                    // segment, which is where the kept path begins.
                    var slash = origUrl.IndexOf("/", siteUrl.Length);
                    origUrl = siteUrl + (slash >= 0 ? origUrl.Substring(slash) : String.Empty);
                }
            }

            // encode
            return new Uri(origUrl).AbsoluteUri;
        }

        public string getSipAddress() {
            return getPropertyInternal("SipAddress");
        }

        public ContentSite getSite() {
            return _spSite;
        }

        /// <summary>
        /// Fixed priority of 10; colleague entries built by SPUserProfileManager report 50.
        /// </summary>
        public int getPriority() {
            return 10;
        }

        public string getMetaProperty(string key) {
            // Only Provider and IsSocial are answered; any other key gives null.
            switch(key) {
                case "Provider":
                    return "SharePoint";
                case "IsSocial":
                    return "true";
                default:
                    return null;
            }
        }

        public UserProperty getUserProperty(string name) {
            // Known names go to the typed getters so each value gets a matching type: email and
            // SipAddress are EMail, and PictureURL, ProfileUrl and PersonalSpace are Url. Two
            // names differ from the stored keys: email reads WorkEmail and OfficePhone reads
            // Officenumber. Any other name reads the raw map as a String.
            switch(name) {
                case "AccountName":
                    return UserProperty.create(name, getAccountName(), UserPropertyType.String);
                case "UserId":
                    return UserProperty.create(name, getId(), UserPropertyType.String);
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
                case "PictureURL":
                    return UserProperty.create(name, getPictureURL(), UserPropertyType.Url);
                case "ProfileUrl":
                    return UserProperty.create(name, getProfileURL(), UserPropertyType.Url);
                case "AboutMe":
                    return UserProperty.create(name, getAboutMe(), UserPropertyType.String);
                case "interests":
                    return UserProperty.create(name, getInterests(), UserPropertyType.String);
                case "PersonalSpace":
                    return UserProperty.create(name, getPersonalSpace(), UserPropertyType.Url);
                case "skills":
                    return UserProperty.create(name, getSkills(), UserPropertyType.String);
                default:
                    return UserProperty.create(name, getPropertyInternal(name), UserPropertyType.String);
            }
        }

        public override String ToString() {
            return getDisplayName();
        }
    }
}
