// Stand-in for Microsoft.Office.Interop.Word.EmailSignatureEntry (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface EmailSignatureEntry
    {
        string Name { get; }
    }

    internal class EmailSignatureEntryClass : EmailSignatureEntry
    {
        internal EmailSignatureEntryClass(string name) { Name = name; }

        public string Name { get; }
    }
}
