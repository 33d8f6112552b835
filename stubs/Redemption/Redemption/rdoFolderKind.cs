// Stand-in for Redemption.rdoFolderKind (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoFolderKind
    {
        fkRoot = 0,
        fkGeneric = 1,
        fkSearch = 2,
    }
}
