/*
 * Maps user-profile property keys to constants and reads them as strings from a UserProperties
 * bag. Every typed getter routes through the three-argument getStringValue with a null default.
 * That method returns the default when the bag is null, the property is missing, or its value is
 * not a string. Lookups use the literal key strings below, so a key's spelling and case decide
 * which property is found.
 */
using com.daltedor.utils;
using System;

namespace com.daltedor.contentlibrary {

    /// <summary>
    /// Some constants, such as Activities, RecentActivityCount, OutlookPicture and UserFullName,
    /// have no typed getter here and are read through getStringValue with the constant as the key.
    /// </summary>
    public static class PredefinedUserProperties {
        /// <summary>
        /// The constant names and their key strings do not always match: EMail is "email", Status
        /// is "SPS-StatusNotes", PictureUrl is "PictureURL", and Interests and Skills are lower
        /// case.
        /// </summary>
        public const String AccountName = "AccountName";
        public const String Activities = "Activities";
        public const String RecentActivityCount = "RecentActivityCount";
        public const String DocumentsActivityCount = "DocumentsActivityCount";
        public const String Department = "Department";
        public const String DisplayName = "DisplayName";
        public const String EMail = "email";
        public const String FirstName = "FirstName";
        public const String Group = "Group";
        public const String JobTitle = "JobTitle";
        public const String MobilePhone = "MobilePhone";
        public const String OfficePhone = "OfficePhone";
        public const String SipAddress = "SipAddress";
        public const String Status = "SPS-StatusNotes";
        public const String MailId = "MailId";
        public const String UserId = "UserId";
        public const String WorkPhone = "WorkPhone";
        public const String WorkEmail = "WorkEmail";
        public const String Privacy = "Privacy";
        public const String IsInWorkGroup = "IsInWorkGroup";
        public const String OutlookPicture = "OutlookPicture";
        public const String UserFullName = "UserFullName";
        public const String PictureUrl = "PictureURL";
        public const String ProfileUrl = "ProfileUrl";
        public const String AboutMe = "AboutMe";
        public const String Interests = "interests";
        public const String PersonalSpace = "PersonalSpace";
        public const String Skills = "skills";


        /// <summary>
        /// A value of another type yields defVal, not a conversion. For example, a property holding
        /// the number 5 returns defVal rather than "5". A null props is checked first, so no lookup
        /// is attempted in that case.
        /// </summary>
        public static string getStringValue(UserProperties props, String propName, String defVal) {
            if (props == null) {
                return defVal;
            }
            UserProperty prop = props.getUserProperty(propName);
            // The `is string` test also fails for a null value, so a property that is present but
            // empty-valued also falls back to defVal.
            return prop == null || !(prop.getValue() is string) ? defVal : (String)prop.getValue();
        }

        /// <summary>
        /// Same as the three-argument overload with a null default, so callers must handle null for
        /// every absent or non-string property.
        /// </summary>
        public static string getStringValue(UserProperties props, String propName) {
            return getStringValue(props, propName, null);
        }

        /// <summary>
        /// Each typed getter below returns null when the bag is null, the key is absent or the
        /// value is not a string.
        /// </summary>
        public static string getAccountName(UserProperties props) {
            return getStringValue(props, AccountName, null);
        }

        public static string getDepartment(UserProperties props) {
            return getStringValue(props, Department, null);
        }

        public static string getDisplayName(UserProperties props) {
            return getStringValue(props, DisplayName, null);
        }

        public static string getEMail(UserProperties props) {
            return getStringValue(props, EMail, null);
        }

        public static string getFirstName(UserProperties props) {
            return getStringValue(props, FirstName, null);
        }

        public static string getGroup(UserProperties props) {
            return getStringValue(props, Group, null);
        }

        public static string getJobTitle(UserProperties props) {
            return getStringValue(props, JobTitle, null);
        }

        public static string getMobilePhone(UserProperties props) {
            return getStringValue(props, MobilePhone, null);
        }

        public static string getOfficePhone(UserProperties props) {
            return getStringValue(props, OfficePhone, null);
        }

        public static string getSipAddress(UserProperties props) {
            return getStringValue(props, SipAddress, null);
        }

        /// <summary>
        /// Reads the "SPS-StatusNotes" key, not a key literally named "Status".
        /// </summary>
        public static string getStatus(UserProperties props) {
            return getStringValue(props, Status, null);
        }

        public static string getMailId(UserProperties props) {
            return getStringValue(props, MailId, null);
        }

        public static string getUserId(UserProperties props) {
            return getStringValue(props, UserId, null);
        }

        public static string getWorkPhone(UserProperties props) {
            return getStringValue(props, WorkPhone, null);
        }

        public static string getWorkEmail(UserProperties props) {
            return getStringValue(props, WorkEmail, null);
        }

        public static string getPrivacy(UserProperties props) {
            return getStringValue(props, Privacy, null);
        }

        /// <summary>
        /// The value is returned as a string; interpreting it as a boolean is left to the caller.
        /// </summary>
        public static string getIsInWorkGroup(UserProperties props) {
            return getStringValue(props, IsInWorkGroup, null);
        }

        public static string getPictureUrl(UserProperties props) {
            return getStringValue(props, PictureUrl, null);
        }

        public static string getProfileUrl(UserProperties props) {
            return getStringValue(props, ProfileUrl, null);
        }

        public static string getAboutMe(UserProperties props) {
            return getStringValue(props, AboutMe, null);
        }

        public static string getInterests(UserProperties props) {
            return getStringValue(props, Interests, null);
        }

        public static string getPersonalSpace(UserProperties props) {
            return getStringValue(props, PersonalSpace, null);
        }

        public static string getSkills(UserProperties props) {
            return getStringValue(props, Skills, null);
        }

    }

}
