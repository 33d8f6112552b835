using System;
using Microsoft.Office.Interop.Outlook;
using Redemption;

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    /// <summary>
    /// A contact whose address entry still has to be resolved: what the queue needs to look it up
    /// later, without holding the Outlook objects it came from.
    /// </summary>
    public class QueuedContact : IDisposable
    {
        protected QueuedContact()
        {
        }

        public QueuedContact(IRDOAddressEntry addressEntry, string address, DateTime date, int recipientType, int messageSourceType)
        {
            AddressEntryId = addressEntry.EntryID;
            Address = address;
            Date = date;
            RecipientType = recipientType;
            MessageSourceType = messageSourceType;
        }

        public QueuedContact(IRDORecipient recipient, string address, DateTime date, int messageSourceType)
            : this(recipient.AddressEntry, address, date, recipient.Type, messageSourceType)
        {
        }

        public QueuedContact(Recipient recipient, string address, DateTime date, int messageSourceType)
        {
            AddressEntryId = recipient.AddressEntry.ID;
            Address = address;
            Date = date;
            RecipientType = recipient.Type;
            MessageSourceType = messageSourceType;
        }

        public string AddressEntryId { get; private set; }
        public string Address { get; private set; }
        public DateTime Date { get; private set; }
        public int RecipientType { get; private set; }
        public int MessageSourceType { get; private set; }

        public void Dispose()
        {
        }
    }
}
