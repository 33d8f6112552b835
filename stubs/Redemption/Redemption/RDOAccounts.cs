// Stand-in for Redemption.RDOAccounts (the Redemption MAPI library).
using System.Collections;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOAccounts : IEnumerable
    {
        int Count { get; }
    }

    public class RDOAccountsClass : RDOAccounts
    {
        private readonly RDOSessionClass _session;

        internal RDOAccountsClass(RDOSessionClass session) { _session = session; }

        public int Count => _session.Ns.Accounts.Count;
        public IEnumerator GetEnumerator() => _session.Ns.Accounts.Cast<AccountClass>().Select(a => new RDOAccountClass(_session, a)).ToArray().GetEnumerator();
    }
}
