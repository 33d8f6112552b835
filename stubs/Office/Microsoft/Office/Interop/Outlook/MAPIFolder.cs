// Stand-in for Microsoft.Office.Interop.Outlook.MAPIFolder (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface MAPIFolder
    {
        string EntryID { get; }
        object Parent { get; }
        Store Store { get; }
        Folders Folders { get; }
        Items Items { get; }
        string FullFolderPath { get; }
    }
}
