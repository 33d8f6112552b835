// Stand-in for Redemption.RDORecipients (the Redemption MAPI library).
using System.Collections;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDORecipients : IRDORecipients
    {
    }

    public class RDORecipientsClass : RDORecipients
    {
        private readonly RDOSessionClass _session;
        private readonly RecipientsClass _recipients;

        internal RDORecipientsClass(RDOSessionClass session, RecipientsClass recipients)
        {
            _session = session;
            _recipients = recipients;
        }

        private RDORecipient[] All() => _recipients.Cast<RecipientClass>().Select(r => (RDORecipient)new RDORecipientClass(_session, r)).ToArray();

        public int Count => _recipients.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public RDORecipient this[int Index] => All()[Index - 1];
        public RDORecipient Item(object Index) => this[System.Convert.ToInt32(Index)];
        public IEnumerator GetEnumerator() => All().GetEnumerator();

        public void Clear() => _recipients.List.Clear();

        /// <summary>A recipient with the given address (Type: To, CC or BCC; To by default).</summary>
        public RDORecipient AddEx(string Name, string Address, string AddressType, object Type = null)
        {
            _recipients.AddEntry(_session.Ns.AddressEntryFor(Name, Address), Name, Type == null ? (int)OlMailRecipientType.olTo : System.Convert.ToInt32(Type));
            return this[Count];
        }

        /// <summary>The recipients as a table, one row a recipient, one column a property.</summary>
        public MAPITable MAPITable => new MAPITableClass(() => _recipients.Cast<RecipientClass>().Select(r => (PropertyAccessorClass)r.PropertyAccessor).ToArray());
    }
}
