// Stand-in for Redemption.rdoSaveAsType (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoSaveAsType
    {
        olMSG = 3,
        olMSGUnicode = 9,
    }
}
