/*
 * Presents a UserProfile2 as a UserInfo by forwarding each getter to the wrapped profile, and
 * passes the profile's site, or null for a null profile, to the base constructor.
 */
namespace com.daltedor.sharepoint.sidebar
{
    using com.daltedor.common;
    using com.daltedor.contentlibrary;
    using java.lang;

    public class UserInfoAdapter : UserInfo
    {
        private UserProfile2 _profile;

        public override string getEmail()
        {
            return this._profile.getEMail();
        }

        public override string getAccountName()
        {
            return this._profile.getAccountName();
        }

        public UserInfoAdapter(UserProfile2 profile) : base((profile == null) ? null : profile.getSite())
        {
            this._profile = profile;
        }

        public override string getDepartment()
        {
            return this._profile.getDepartment();
        }

        public override string getSipAddress()
        {
            return this._profile.getSipAddress();
        }

        public override string getDisplayName()
        {
            string str = this._profile.getDisplayName();
            // An empty display name falls back to the email, so a profile with no name still shows
            // its address.
            return !JTextUtil.notEmpty(str) ? this.getEmail() : str;
        }

        public override string getUserLocalId()
        {
            // The account name also serves as the local user id.
            return this.getAccountName();
        }

        public override string getMetaProperty(string propertyName)
        {
            // No meta properties are exposed; every property name yields null.
            return null;
        }
    }
}
