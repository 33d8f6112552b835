// Stand-in for Microsoft.Office.Interop.Word.WdInlineShapeType (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public enum WdInlineShapeType
    {
        wdInlineShapeEmbeddedOLEObject = 1,
        wdInlineShapeLinkedOLEObject = 2,
        wdInlineShapePicture = 3,
        wdInlineShapeHorizontalLine = 6,
    }
}
