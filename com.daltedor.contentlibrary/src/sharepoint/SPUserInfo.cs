/*
 * Holds a SharePoint user as plain values copied from a UserInfoData record and returns them
 * through the UserInfo getters. create returns null for missing or unresolved data and lets an
 * SPSite supply the instance when there is one. It adds job title and full name properties and
 * orders equal display names by user index.
 */
using System;
using com.daltedor.contentlibrary;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPUserInfo : UserInfo {
        private string _username;
        private string _propertyBag;
        private string _displayName;
        private string _jobTitle;
        private string _email;
        private string _sipAddress;
        private string _department;

        private long _userIndex;

        /// <summary>
        /// A null site, or one that is not an SPSite, gets a new SPUserInfo directly; an SPSite
        /// builds the object itself through getUserInfo.
        /// </summary>
        public static UserInfo create(ContentSite site, UserInfoData info) {
            if (info == null || !info.resolved) return null;
            if (site == null || !(site is SPSite)) return new SPUserInfo(site, info);
            return ((SPSite)site).getUserInfo(info);
        }

        internal SPUserInfo(ContentSite site, UserInfoData info)
            : base(site) {
            _username = info.accountName;
            _propertyBag = info.propertyBag;
            _displayName = info.displayName;
            _jobTitle = info.jobTitle;
            _email = info.email;
            _sipAddress = info.sipAddress;
            _department = info.department;
            _userIndex = info.userIndex;
        }

        public override string getAccountName() {
            return _username;
        }

        /// <summary>
        /// The local id is the numeric user index as text.
        /// </summary>
        public override string getUserLocalId() {
            return _userIndex.ToString();
        }

        public virtual long getUserIndex() {
            return _userIndex;
        }

        public virtual string getJobTitle() {
            return _jobTitle;
        }

        public override string getDisplayName() {
            return _displayName;
        }

        public override string getEmail() {
            return _email;
        }

        public override string getSipAddress() {
            return _sipAddress;
        }

        public override string getDepartment() {
            return _department;
        }

        public override string getMetaProperty(string key) {
            switch (key) {
                case "Provider": return "SharePoint";
                default: return null;
            }
        }

        /// <summary>
        /// UserFullName uses the stored display name rather than getDisplayName, so a subclass that
        /// shows a different column still reports the real name. Other names go to the base lookup.
        /// </summary>
        public override UserProperty getUserProperty(string name) {
            if (name == "JobTitle") return UserProperty.create(name, getJobTitle(), UserPropertyType.String);
            if (name == "UserFullName") return UserProperty.create(name, _displayName, UserPropertyType.String);

            return base.getUserProperty(name);
        }

        /// <summary>
        /// Two users with the same display name, ignoring case, are ordered by user index, so index
        /// 3 sorts before index 8.
        /// </summary>
        public override int CompareTo(object obj) {
            int cmp = base.CompareTo(obj);
            if (cmp == 0 && obj is SPUserInfo) return _userIndex.CompareTo(((SPUserInfo)obj)._userIndex);
            return cmp;
        }
    }
}
