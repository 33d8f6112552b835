using System;
using System.Linq;
using System.Security.Principal;
using System.Security.Cryptography;
using com.daltedor.utils.log;


namespace com.daltedor.utils
{
    public static class SecurityUtils
    {
        public static String getUserSID( string accountName )
        {
            var sid = string.Empty;

            if( string.IsNullOrEmpty( accountName ) )
            {
                Logger.Error("SecurityUtils.getUserSID: accountName is empty");
                return sid;
            }

            if( !accountName.Contains("\\") )
            {
                Logger.Error( "SecurityUtils.getUserSID: accountName hss invalid format: "+accountName );
                return sid;
            }

            try {
                var splits = accountName.Split( new char[]{'\\'} );
                var ntaccount = new NTAccount( splits[0], splits[1] );
                var securityIdentifier = (SecurityIdentifier)ntaccount.Translate(typeof(SecurityIdentifier));
                sid = securityIdentifier.ToString();

            } catch( Exception ex )
            {
                Logger.Error( ex, "SecurityUtils.getUserSID failed for user "+accountName );

            }

            // The IsEnabled check skips building the message when debug logging is off.
            if( Logger.Instance.IsEnabled(LogEnum.Debug ) )  Logger.Debug(string.Format( "SecurityUtils.getUserSID user: {0} sid: {1}", accountName,sid ));
            return sid;

        }
    }
}
