// Stand-in for Microsoft.Office.Interop.Outlook.Recipient (the Outlook object model; Outlook is the host program).
// A name typed on an item; resolving it finds its address book entry.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipient
    {
        string Name { get; }
        string Address { get; }
        int Type { get; set; }
        string EntryID { get; }
        bool Resolved { get; }
        AddressEntry AddressEntry { get; }
        PropertyAccessor PropertyAccessor { get; }
        bool Resolve();
        void Delete();
    }

    public class RecipientClass : Recipient
    {
        private readonly NameSpaceClass _session;
        private readonly string _typed;

        internal RecipientClass(NameSpaceClass session, string typed, RecipientsClass owner = null)
        {
            _session = session;
            _typed = typed;
            Owner = owner;
            Type = (int)OlMailRecipientType.olTo;
            PropertyAccessor = new PropertyAccessorClass(Live);
        }

        internal RecipientClass(NameSpaceClass session, AddressEntryClass entry, RecipientsClass owner = null) : this(session, entry.Name, owner)
        {
            Entry = entry;
        }

        internal AddressEntryClass Entry { get; private set; }
        internal RecipientsClass Owner { get; }

        public string Name => Entry?.Name ?? _typed;
        public string Address => Entry?.Address;
        public int Type { get; set; }
        public string EntryID => Entry?.ID;
        public bool Resolved => Entry != null;
        public AddressEntry AddressEntry => Entry;
        public PropertyAccessor PropertyAccessor { get; }

        public bool Resolve() => (Entry = Entry ?? _session.Resolve(_typed)) != null;

        public void Delete() => Owner?.List.Remove(this);

        private object Live(int id)
        {
            switch (id)
            {
                case 0x3001: return Name;
                case 0x0C15: return Type;
                case 0x3002: return Entry?.Type;
                case 0x3003: return Address;
                case 0x39FE: return Entry?.SmtpAddress;
                default: return null;
            }
        }
    }
}
