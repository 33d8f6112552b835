// Stand-in for Microsoft.Office.Interop.Word.EmailSignatureEntries (the Word object model, the editor of Outlook mail windows).
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public interface EmailSignatureEntries : IEnumerable
    {
        int Count { get; }
    }

    internal class EmailSignatureEntriesClass : EmailSignatureEntries
    {
        private readonly EmailSignatureEntry[] _entries;

        internal EmailSignatureEntriesClass(string[] names) { _entries = names.Select(n => (EmailSignatureEntry)new EmailSignatureEntryClass(n)).ToArray(); }

        public int Count => _entries.Length;
        public IEnumerator GetEnumerator() => _entries.GetEnumerator();
    }
}
