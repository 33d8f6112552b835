// Stand-in for Microsoft.Office.Interop.Word.WdColor (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public enum WdColor
    {
        wdColorGray60 = 0x606060,
    }
}
