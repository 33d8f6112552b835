// Stand-in for Microsoft.Office.Interop.Outlook.OlAttachmentType (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6,
        olByWebReference = 7,
    }
}
