// Stand-in for Redemption.redDeleteFlags (the Redemption MAPI library).
namespace Redemption
{
    public enum redDeleteFlags
    {
        dfSoftDelete = 0,
        dfMoveToDeletedItems = 1,
        dfHardDelete = 2,
    }
}
