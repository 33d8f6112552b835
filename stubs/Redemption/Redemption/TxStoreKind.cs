// Stand-in for Redemption.TxStoreKind (the Redemption MAPI library).
namespace Redemption
{
    public enum TxStoreKind
    {
        skUnknown = 0,
        skPstAnsi = 1,
        skPstUnicode = 2,
        skPrimaryExchangeMailbox = 3,
        skDelegateExchangeMailbox = 4,
        skPublicFolders = 5,
    }
}
