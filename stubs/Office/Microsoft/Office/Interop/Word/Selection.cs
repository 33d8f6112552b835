// Stand-in for Microsoft.Office.Interop.Word.Selection (the Word object model, the editor of Outlook mail windows).
// The caret or the selected text; the caret starts at the top of the document.
namespace Microsoft.Office.Interop.Word
{
    public interface Selection
    {
        int Start { get; }
        int End { get; }
        Hyperlinks Hyperlinks { get; }
    }

    internal class SelectionClass : Selection
    {
        private readonly DocumentClass _doc;

        internal SelectionClass(DocumentClass doc) { _doc = doc; }

        public int Start { get; private set; }
        public int End { get; private set; }
        public Hyperlinks Hyperlinks => new HyperlinksClass(_doc, Start, End);

        /// <summary>Host action: the user selects [start, end) (start == end puts the caret there).</summary>
        public void Select(int start, int end)
        {
            Start = start;
            End = end;
        }
    }
}
