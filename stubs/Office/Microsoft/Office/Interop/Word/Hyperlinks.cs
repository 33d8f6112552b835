// Stand-in for Microsoft.Office.Interop.Word.Hyperlinks (the Word object model, the editor of Outlook mail windows).
// The hyperlinks within a stretch of the document; Add turns a stretch (or a shape) into a link.
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Word
{
    public interface Hyperlinks : IEnumerable
    {
        int Count { get; }
        Hyperlink this[object Index] { get; }
        Hyperlink Add(object Anchor, ref object Address, ref object SubAddress, ref object ScreenTip, ref object TextToDisplay, ref object Target);
    }

    internal class HyperlinksClass : Hyperlinks
    {
        private readonly DocumentClass _doc;
        private readonly int _start, _end;

        internal HyperlinksClass(DocumentClass doc, int start, int end)
        {
            _doc = doc;
            _start = start;
            _end = end;
        }

        private HyperlinkClass[] InRange() => _doc.Links.Where(l => l.End > _start && l.Start < _end || l.Start == _start && _start == _end).OrderBy(l => l.Start).ToArray();

        public int Count => InRange().Length;
        public Hyperlink this[object Index] => InRange()[System.Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => InRange().GetEnumerator();

        /// <summary>A range anchor is replaced by TextToDisplay (or the address) which becomes the link; a shape is linked as it is.</summary>
        public Hyperlink Add(object Anchor, ref object Address, ref object SubAddress, ref object ScreenTip, ref object TextToDisplay, ref object Target)
        {
            var address = (string)Address;
            int start, end;
            if (Anchor is InlineShapeClass shape) { start = shape.Start; end = shape.End; }
            else
            {
                var range = (RangeClass)Anchor;
                var text = TextToDisplay == null || TextToDisplay == Missing.Value ? address : TextToDisplay.ToString();
                start = range.Start;
                _doc.Replace(range.Start, range.End, text);
                end = start + text.Length;
            }
            var link = new HyperlinkClass(_doc, start, end, address);
            _doc.Links.Add(link);
            return link;
        }
    }
}
