// Stand-in for Microsoft.Office.Interop.Outlook._AppointmentItem (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface _AppointmentItem
    {
        OlObjectClass Class { get; }
        string EntryID { get; }
        object Parent { get; }
        string Subject { get; set; }
        string Body { get; set; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
        string Categories { get; set; }
        PropertyAccessor PropertyAccessor { get; }
        UserProperties UserProperties { get; }
        ItemProperties ItemProperties { get; }
        Inspector GetInspector { get; }
        void Save();
        void SaveAs(string Path, object Type = null);
        void Send();
        void Display(object Modal = null);
        void Close(OlInspectorClose SaveMode);
        void Delete();
        object Move(MAPIFolder DestFldr);
        object Copy();
    }
}
