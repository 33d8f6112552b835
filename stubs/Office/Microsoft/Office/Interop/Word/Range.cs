// Stand-in for Microsoft.Office.Interop.Word.Range (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface Range
    {
        int Start { get; }
        int End { get; }
        string Text { get; set; }
        Document Document { get; }
        Font Font { get; }
        Hyperlinks Hyperlinks { get; }
        InlineShapes InlineShapes { get; }
    }

    internal class RangeClass : Range
    {
        private readonly DocumentClass _doc;

        internal RangeClass(DocumentClass doc, int start, int end)
        {
            _doc = doc;
            Start = System.Math.Min(start, doc.Length);
            End = System.Math.Max(Start, System.Math.Min(end, doc.Length));
        }

        public int Start { get; }
        public int End { get; private set; }

        /// <summary>Setting the text replaces the range's text; the range then spans the new text.</summary>
        public string Text
        {
            get => _doc.Text(Start, End);
            set { _doc.Replace(Start, End, value ?? string.Empty); End = Start + (value ?? string.Empty).Length; }
        }

        public Document Document => _doc;
        public Font Font { get; } = new FontClass();
        public Hyperlinks Hyperlinks => new HyperlinksClass(_doc, Start, End);
        public InlineShapes InlineShapes => new InlineShapesClass(_doc, Start, End);
    }
}
