// Stand-in for Microsoft.Office.Interop.Outlook.OlExchangeStoreType (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlExchangeStoreType
    {
        olPrimaryExchangeMailbox = 0,
        olExchangeMailbox = 1,
        olNotExchange = 3,
    }
}
