// Stand-in for Microsoft.Office.Interop.Word._Document (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public interface _Document
    {
        Application Application { get; }
        Hyperlinks Hyperlinks { get; }
        InlineShapes InlineShapes { get; }
        Windows Windows { get; }
        WdProtectionType ProtectionType { get; }
        void Unprotect(ref object Password);
        Range Range(ref object Start, ref object End);
    }
}
