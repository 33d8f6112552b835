using System;

namespace com.daltedor.contentlibrary.fileSystem
{
    partial class FsConnectionInfo : ConnectionInfoEx
    {
        private readonly UserInfo _userInfo;
        /// <summary>
        /// The user is taken from the Windows login of the running process.
        /// </summary>
        internal FsConnectionInfo(ContentSite site)
        {
            _userInfo = new FsUserInfo(site, Environment.UserName);
        }

        public UserInfo getUserInfo()
        {
            return _userInfo;
        }

        public String getUser()
        {
            return getUserInfo().getAccountName(true);
        }

        public String getServerType()
        {
            return ContentSiteConnection.FileSystemBase;
        }
    }
}
