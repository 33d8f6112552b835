// Stand-in for Redemption.RDOAddressBook (the Redemption MAPI library).
namespace Redemption
{
    public interface RDOAddressBook
    {
        RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null);
    }

    public class RDOAddressBookClass : RDOAddressBook
    {
        private readonly RDOSessionClass _session;

        internal RDOAddressBookClass(RDOSessionClass session) { _session = session; }

        public RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null) => _session.GetAddressEntryFromID(EntryID, Flags);
    }
}
