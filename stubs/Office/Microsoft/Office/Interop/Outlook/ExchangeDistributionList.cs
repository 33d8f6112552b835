// Stand-in for Microsoft.Office.Interop.Outlook.ExchangeDistributionList (the Outlook object model; Outlook is the host program).
// The stand-in's address book holds people only, so nothing implements it.
namespace Microsoft.Office.Interop.Outlook
{
    public interface ExchangeDistributionList
    {
        string PrimarySmtpAddress { get; }
    }
}
