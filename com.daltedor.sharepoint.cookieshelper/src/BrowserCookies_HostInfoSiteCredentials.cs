/*
 * Wraps a site's network credential together with a dirty flag recording whether the last
 * setCredentials actually changed it. Equality compares UserName, Password and Domain with Equals.
 */
using System;
using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies
    {
        internal class HostInfoSiteCredentials : java.lang.Object
        {
            private SiteNetworkCredential _cred;
            private bool _isDirty;
            internal BrowserCookies bc;

            public HostInfoSiteCredentials(BrowserCookies bc, SiteNetworkCredential cred)
            {
                this.bc = bc;
                this._cred = cred;
            }

            /// <summary>
            /// Equal credentials clear the dirty flag and keep the stored object; different ones
            /// set the flag and replace it. Example: setting the same user and password twice
            /// leaves isDirty false after the second call.
            /// </summary>
            public virtual void setCredentials(SiteNetworkCredential cred)
            {
                this._isDirty = !this.credIsEqual(cred);
                if (!this._isDirty)
                    return;
                this._cred = cred;
            }

            public virtual SiteNetworkCredential getCredentials()
            {
                return this._cred;
            }

            public virtual bool isDirty()
            {
                return this._isDirty;
            }

            /// <summary>
            /// Lets HostInfo.setDirty reset or set the flag without changing the stored credential.
            /// </summary>
            public virtual void setDirty(bool val)
            {
                this._isDirty = val;
            }

            private bool credIsEqual(SiteNetworkCredential cred)
            {
                if (this._cred.UserName.Equals(cred.UserName) && this._cred.Password.Equals(cred.Password) && this._cred.Domain.Equals(cred.Domain))
                    return true;
                return false;
            }
        }
    }
}
