using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Immutable record of a user lookup; accountName is filled from the username argument.
    /// </summary>
    class UserInfoData
    {
        public readonly bool resolved;
        public readonly string accountName;
        public readonly string displayName;
        public readonly string jobTitle;
        public readonly string email;
        public readonly string sipAddress;
        public readonly string department;
        public readonly string propertyBag;
        /// <summary>
        /// Passed through as given; this class does not interpret it.
        /// </summary>
        public readonly long userIndex;
        public readonly SPUserInfoType infoType;

        public UserInfoData(string username, string propertyBag, string displayName, string jobTitle, string email, string sipAddress, string department, long userIndex, SPUserInfoType infoType, bool resolved)
        {
            this.accountName = username;
            this.propertyBag = propertyBag;
            this.displayName = displayName;
            this.jobTitle = jobTitle;
            this.email = email;
            this.sipAddress = sipAddress;
            this.department = department;
            this.userIndex = userIndex;
            this.infoType = infoType;
            this.resolved = resolved;
        }
    }
}
