/*
 * Supplies connection details for a local file-system site: the current process user name, the
 * site URL and the FileSystem server type. The password and cookies are always null.
 */
using System;

namespace com.daltedor.contentlibrary.fileSystem
{
    partial class FsConnectionInfo : ConnectionInfoEx
    {
        private readonly UserInfo _userInfo;
        private readonly ContentSite _site;
        internal FsConnectionInfo(ContentSite site)
        {
            _site = site;
            // The user info is built once here, so each later call returns the same object.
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

        /// <summary>
        /// Local folders need no password or cookies.
        /// </summary>
        public String getPassword()
        {
            return null;
        }

        public String getUrl()
        {
            return _site.getUrl();
        }

        public String getCookies()
        {
            return null;
        }
    }
}
