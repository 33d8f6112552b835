// Stand-in for Microsoft.Office.Interop.Word.Hyperlink (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface Hyperlink
    {
        string Address { get; }
        string TextToDisplay { get; }
        Range Range { get; }
    }

    internal class HyperlinkClass : Anchored, Hyperlink
    {
        private readonly DocumentClass _doc;

        internal HyperlinkClass(DocumentClass doc, int start, int end, string address)
        {
            _doc = doc;
            Start = start;
            End = end;
            Address = address;
        }

        public string Address { get; }
        public string TextToDisplay => _doc.Text(Start, End);
        public Range Range => new RangeClass(_doc, Start, End);
    }
}
