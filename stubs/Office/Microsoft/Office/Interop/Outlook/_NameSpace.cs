// Stand-in for Microsoft.Office.Interop.Outlook._NameSpace (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface _NameSpace
    {
        Recipient CurrentUser { get; }
        Accounts Accounts { get; }
        Stores Stores { get; }
        object MAPIOBJECT { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        object GetItemFromID(string EntryIDItem, object EntryIDStore = null);
        Recipient CreateRecipient(string RecipientName);
        object OpenSharedItem(string Path);
        SelectNamesDialog GetSelectNamesDialog();
    }
}
