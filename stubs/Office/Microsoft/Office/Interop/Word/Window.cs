// Stand-in for Microsoft.Office.Interop.Word.Window (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface Window
    {
        Selection Selection { get; }
    }

    internal class WindowClass : Window
    {
        internal WindowClass(DocumentClass doc) { Selection = new SelectionClass(doc); }

        public Selection Selection { get; }
    }
}
