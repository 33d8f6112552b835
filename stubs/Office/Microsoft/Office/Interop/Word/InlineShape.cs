// Stand-in for Microsoft.Office.Interop.Word.InlineShape (the Word object model, the editor of Outlook mail windows).
// An object sitting in the text as one character: an attachment icon, a picture or a horizontal line.
using Microsoft.Office.Interop.Outlook;

namespace Microsoft.Office.Interop.Word
{
    public interface InlineShape
    {
        WdInlineShapeType Type { get; }
        OLEFormat OLEFormat { get; }
        Range Range { get; }
        float ScaleHeight { get; set; }
        float ScaleWidth { get; set; }
        void Delete();
    }

    internal class InlineShapeClass : Anchored, InlineShape
    {
        private readonly DocumentClass _doc;
        private readonly AttachmentClass _attachment;

        internal InlineShapeClass(DocumentClass doc, int at, WdInlineShapeType type, string progId, AttachmentClass attachment = null)
        {
            _doc = doc;
            Start = at;
            End = at + 1;
            Type = type;
            OLEFormat = progId == null ? null : new OLEFormatClass(progId);
            _attachment = attachment;
        }

        public WdInlineShapeType Type { get; }
        public OLEFormat OLEFormat { get; }
        public Range Range => new RangeClass(_doc, Start, End);
        public float ScaleHeight { get; set; } = 100f;
        public float ScaleWidth { get; set; } = 100f;

        /// <summary>Removes the shape; an attachment icon takes its attachment off the item with it.</summary>
        public void Delete()
        {
            _doc.Replace(Start, End, string.Empty);
            _doc.Shapes.Remove(this);
            _attachment?.Delete();
        }
    }
}
