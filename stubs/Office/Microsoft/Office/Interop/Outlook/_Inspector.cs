// Stand-in for Microsoft.Office.Interop.Outlook._Inspector (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface _Inspector
    {
        NameSpace Session { get; }
        object CurrentItem { get; }
        object WordEditor { get; }
        AttachmentSelection AttachmentSelection { get; }
        void Activate();
        void Close(OlInspectorClose SaveMode);
    }
}
