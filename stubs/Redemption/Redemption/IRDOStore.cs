// Stand-in for Redemption.IRDOStore (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOStore : _MAPIProp
    {
        string Name { get; }
        string EntryID { get; }
        TxStoreKind StoreKind { get; }
        bool Default { get; }
        RDOFolder IPMRootFolder { get; }
        RDOAccount StoreAccount { get; }
        RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType);
    }
}
