// Stand-in for Redemption.rdoExchangeConnectionMode (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoExchangeConnectionMode
    {
        olNoExchange = 0,
        olOnline = 800,
    }
}
