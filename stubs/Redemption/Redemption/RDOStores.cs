// Stand-in for Redemption.RDOStores (the Redemption MAPI library).
using System.Collections;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOStores : IEnumerable
    {
        int Count { get; }
        RDOStore this[int Index] { get; }
    }

    public class RDOStoresClass : RDOStores
    {
        private readonly RDOSessionClass _session;

        internal RDOStoresClass(RDOSessionClass session) { _session = session; }

        private RDOStore[] All() => _session.Ns.Stores.Cast<StoreClass>().Select(s => RDOStoreClass.For(_session, s)).ToArray();

        public int Count => _session.Ns.Stores.Count;
        public RDOStore this[int Index] => All()[Index - 1];
        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }
}
