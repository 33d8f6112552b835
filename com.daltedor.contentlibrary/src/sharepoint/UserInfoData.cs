/*
 * Holds the result of one user lookup in read-only fields that are set once by a constructor. The
 * second constructor takes a people-service principal type, converts it with toInfoType, and then
 * chains to the first.
 */
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.sharepoint.services.People;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Immutable record of a user lookup; accountName is filled from the username argument.
    /// </summary>
    class UserInfoData
    {
        /// <summary>
        /// Taken as given from the caller; nothing here checks it against the other fields.
        /// </summary>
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
        /// <summary>
        /// Set either directly or through the principal-type mapping in the second constructor.
        /// </summary>
        public readonly SPUserInfoType infoType;

        /// <summary>
        /// Each argument is stored as passed, so a null string stays null and no value is trimmed
        /// or checked.
        /// </summary>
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

        /// <summary>
        /// For principals from the people service, whose kinds are mapped flag by flag.
        /// </summary>
        public UserInfoData(string username, string propertyBag, string displayName, string jobTitle, string email, string sipAddress, string department, long userIndex, SPPrincipalType principalType, bool resolved)
            : this(username, propertyBag, displayName, jobTitle, email, sipAddress, department, userIndex, toInfoType(principalType), resolved)
        {
        }

        /// <summary>
        /// Maps principal flags to info flags one by one, so combined input gives combined output;
        /// for example, User plus SecurityGroup gives Person | SecurityGroup.
        /// </summary>
        private static SPUserInfoType toInfoType(SPPrincipalType principalType)
        {
            // Starts empty, so only the flags present in principalType are set.
            SPUserInfoType res = 0;
            if ((principalType & SPPrincipalType.User) != 0) res |= SPUserInfoType.Person;
            if ((principalType & SPPrincipalType.DistributionList) != 0) res |= SPUserInfoType.DistributionList;
            if ((principalType & SPPrincipalType.SecurityGroup) != 0) res |= SPUserInfoType.SecurityGroup;
            if ((principalType & SPPrincipalType.SharePointGroup) != 0) res |= SPUserInfoType.SharePointGroup;
            // If none of the four known flags matched, for example a principal type of zero, this
            // returns None instead of the raw empty value.
            return res == 0 ? SPUserInfoType.None : res;
        }
    }
}
