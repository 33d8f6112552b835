/*
 * User info backed only by one account-name string, which serves as account name, local id and
 * display name; email, SIP address, department and meta properties are always null.
 */
namespace com.daltedor.contentlibrary.fileSystem
{
    public class FsUserInfo : UserInfo
    {
        private readonly string _accountName;
        public FsUserInfo(ContentSite site, string ntAccountName) : base(site)
        {
            _accountName = ntAccountName;
        }
        public override string getAccountName()
        {
            return _accountName;
        }

        public override string getUserLocalId()
        {
            return getAccountName();
        }

        public override string getDisplayName()
        {
            return _accountName;
        }
        public override string getEmail()
        {
            return null;
        }
        public override string getSipAddress()
        {
            return null;
        }
        public override string getDepartment()
        {
            return null;
        }
        public override string getMetaProperty(string key)
        {
            return null;
        }
    }
}
