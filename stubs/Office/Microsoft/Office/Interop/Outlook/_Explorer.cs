// Stand-in for Microsoft.Office.Interop.Outlook._Explorer (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface _Explorer
    {
        NameSpace Session { get; }
        MAPIFolder CurrentFolder { get; set; }
        Selection Selection { get; }
        AttachmentSelection AttachmentSelection { get; }
        void Activate();
        void Close();
    }
}
