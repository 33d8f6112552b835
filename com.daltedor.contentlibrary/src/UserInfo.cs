/*
 * Describes a user as an abstract set of identity getters whose values come from subclasses, while
 * the base records its creation time and the root of the given site. It builds named user
 * properties on demand from those getters and derives an account name without its domain. It
 * orders users by display name so they can be sorted.
 */
using System;

namespace com.daltedor.contentlibrary
{
    public abstract class UserInfo : ContentUserProperties, UserProperties, IComparable
    {
        /// <summary>
        /// Set once in the constructor, in UTC, from the current clock.
        /// </summary>
        private readonly DateTime _creationTime;
        private readonly ContentSite _site;

        #region abstract methods

        public abstract string getUserLocalId();
        public abstract string getAccountName();
        public abstract string getDisplayName();
        public abstract string getEmail();
        public abstract string getSipAddress();
        public abstract string getDepartment();
        public abstract string getMetaProperty(string key);
        #endregion

        public UserInfo(ContentSite site)
        {
            _creationTime = DateTime.Now.ToUniversalTime();
            // A site is replaced by its root site; a null site stays null, so getSite can return
            // null.
            _site = site != null ? site.getRootSite() : site;
        }

        public string getAccountName(bool includeDomain) {
            string result = getAccountName();
            if (String.IsNullOrEmpty(result)) return null;
            if (!includeDomain) {
                string[] parts = result.Split(new char[] { '\\' }, 2);
                if (parts.Length == 2) result = parts[1];
            }
            
            return result;
        }

        public ContentSite getSite() { return _site; }

        /// <summary>
        /// used to define the order of values to be returned when calling ContentNode.getCreator()
        /// if multiple UserInfo instances are being used.
        /// </summary>
        /// <returns></returns>
        public virtual int getPriority() { return 20; } // sharepoint
        public object getCreationTime() { return _creationTime; }

        /// <summary>
        /// Names match case-sensitively, and email is matched in lower case. Any other name gives
        /// null, so subclasses can check their own names before delegating here.
        /// </summary>
        public virtual UserProperty getUserProperty(string name) {
            switch (name) {
                case "AccountName"  : return UserProperty.create(name, getAccountName(), UserPropertyType.String);
                case "Department"   : return UserProperty.create(name, getDepartment(), UserPropertyType.String);
                case "DisplayName"  : return UserProperty.create(name, getDisplayName(), UserPropertyType.String);
                case "email"        : return UserProperty.create(name, getEmail(), UserPropertyType.EMail);
                case "SipAddress"   : return UserProperty.create(name, getSipAddress(), UserPropertyType.EMail);
                default             : return null;
            }
        }

        /// <summary>
        /// Compares display names ignoring case. Anything that is not a UserInfo, null included,
        /// gets 1, so it sorts before this one.
        /// </summary>
        public virtual int CompareTo(object obj) {
            UserInfo other = obj as UserInfo;
            if (other == null) return 1; // have value is used in TypeComparer for nulls. 

            return string.Compare(this.getDisplayName(), other.getDisplayName(), true);
        }

        public override string ToString() {
            return getDisplayName();
        }
    }
}
