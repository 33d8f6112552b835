// Stand-in for Redemption.RDOSyncMessageItem (the Redemption MAPI library).
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOSyncMessageItem
    {
        string EntryID { get; }
        RDOMail Item { get; }
    }

    public class RDOSyncMessageItemClass : RDOSyncMessageItem
    {
        private readonly RDOSessionClass _session;
        private readonly OlItemClass _item;

        internal RDOSyncMessageItemClass(RDOSessionClass session, OlItemClass item)
        {
            _session = session;
            _item = item;
        }

        public string EntryID => _item.EntryID;
        public RDOMail Item => new RDOMailClass(_session, _item);
    }
}
