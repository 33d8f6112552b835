using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Redemption;

namespace Daltedor.Harmony.Utils
{
    public partial class MailAddressCache
    {
        /// <summary>
        /// The name and SMTP address of the user of each mail account in the profile. The first
        /// account's user becomes the current user.
        /// </summary>
        private List<UserAddressInfo> CacheCurrentUserAddresses(RDOSession session, Application application)
        {
            var result = new List<UserAddressInfo>();
            foreach (IRDOAccount account in session.Accounts)
            {
                var mapiAccount = account as IRDOMAPIAccount;
                var entry = mapiAccount != null ? GetAddressEntryFromId(session, mapiAccount) : null;
                if (entry == null) continue;
                var info = GetSMTPInfo(entry);
                CacheCurrentUser(info.SMTPAddress, info.Name);
                result.Add(new UserAddressInfo(info, account.AccountType, account.AccountType == rdoAccountType.rdoExchange));
            }
            return result;
        }
    }
}
