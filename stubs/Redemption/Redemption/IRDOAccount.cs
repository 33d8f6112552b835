// Stand-in for Redemption.IRDOAccount (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOAccount
    {
        string Name { get; }
        string ID { get; }
        rdoAccountType AccountType { get; }
        string AccountTypeStr { get; }
    }
}
