// Stand-in for Microsoft.Office.Interop.Outlook.OlBodyFormat (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlBodyFormat
    {
        olFormatUnspecified = 0,
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3,
    }
}
