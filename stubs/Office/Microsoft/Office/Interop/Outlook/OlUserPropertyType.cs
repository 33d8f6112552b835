// Stand-in for Microsoft.Office.Interop.Outlook.OlUserPropertyType (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlUserPropertyType
    {
        olText = 1,
        olNumber = 3,
        olDateTime = 5,
        olYesNo = 6,
        olCurrency = 14,
        olInteger = 20,
    }
}
