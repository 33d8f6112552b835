// Stand-in for Microsoft.Office.Interop.Word.WdProtectionType (the Word object model, the editor of Outlook mail windows).
namespace Microsoft.Office.Interop.Word
{
    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3,
    }
}
