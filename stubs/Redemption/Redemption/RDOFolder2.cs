// Stand-in for Redemption.RDOFolder2 (the Redemption MAPI library).
namespace Redemption
{
    public interface RDOFolder2 : RDOFolder
    {
        RDOFolderSynchronizer ExchangeSynchonizer { get; }
        void EmptyFolder(object DeleteHiddenMessages = null);
    }
}
