// Stand-in for Microsoft.Office.Interop.Word.InlineShapes (the Word object model, the editor of Outlook mail windows).
using System.Collections;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public interface InlineShapes : IEnumerable
    {
        int Count { get; }
        InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range);
        InlineShape AddHorizontalLineStandard(ref object Range);
    }

    internal class InlineShapesClass : InlineShapes
    {
        private readonly DocumentClass _doc;
        private readonly int _start, _end;

        internal InlineShapesClass(DocumentClass doc, int start, int end)
        {
            _doc = doc;
            _start = start;
            _end = end;
        }

        private InlineShapeClass[] InRange() => _doc.Shapes.Where(s => s.Start >= _start && s.End <= _end).OrderBy(s => s.Start).ToArray();

        public int Count => InRange().Length;
        public IEnumerator GetEnumerator() => InRange().GetEnumerator();

        /// <summary>Puts a picture at the start of the given range (or of this one), in place of the range's text.</summary>
        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range) =>
            Insert(Range as RangeClass, WdInlineShapeType.wdInlineShapePicture);

        public InlineShape AddHorizontalLineStandard(ref object Range) => Insert(Range as RangeClass, WdInlineShapeType.wdInlineShapeHorizontalLine);

        private InlineShape Insert(RangeClass range, WdInlineShapeType type)
        {
            int at = range?.Start ?? _start;
            _doc.Replace(at, range?.End ?? _end, DocumentClass.ShapeChar.ToString());
            var shape = new InlineShapeClass(_doc, at, type, null);
            _doc.Shapes.Add(shape);
            return shape;
        }
    }
}
