// Stand-in for Microsoft.Office.Interop.Outlook.Recipients (the Outlook object model; Outlook is the host program).
using System;
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipients : IEnumerable
    {
        int Count { get; }
        Recipient this[int Index] { get; }
    }

    public class RecipientsClass : OlCollection<Recipient>, Recipients
    {
        private readonly OlItemClass _item;

        internal RecipientsClass(OlItemClass item) { _item = item; }

        /// <summary>A new To recipient, resolved when the address book knows the name.</summary>
        public Recipient Add(string Name)
        {
            var r = new RecipientClass(_item.Session, Name, this);
            r.Resolve();
            List.Add(r);
            return r;
        }

        internal void AddEntry(AddressEntryClass entry, string name, int type) =>
            List.Add(entry != null ? new RecipientClass(_item.Session, entry, this) { Type = type } : new RecipientClass(_item.Session, name, this) { Type = type });

        /// <summary>What the To, CC or BCC line shows: the names joined by "; ".</summary>
        internal string Names(OlMailRecipientType type) => string.Join("; ", List.Where(r => r.Type == (int)type).Select(r => r.Name));

        /// <summary>Replaces the recipients of one line by the names of a "; " or "," separated list.</summary>
        internal void SetNames(OlMailRecipientType type, string names)
        {
            List.RemoveAll(r => r.Type == (int)type);
            foreach (var name in (names ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0))
                Add(name).Type = (int)type;
        }
    }
}
