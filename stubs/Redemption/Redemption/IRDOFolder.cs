// Stand-in for Redemption.IRDOFolder (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOFolder : _MAPIProp
    {
        RDOSession Session { get; }
        string Name { get; set; }
        string EntryID { get; }
        RDOFolder Parent { get; }
        RDOStore Store { get; }
        RDOFolders Folders { get; }
        RDOItems Items { get; }
        int DefaultItemType { get; }
        string DefaultMessageClass { get; }
        rdoFolderKind FolderKind { get; }
        string WebViewURL { get; set; }
        void Delete();
    }
}
