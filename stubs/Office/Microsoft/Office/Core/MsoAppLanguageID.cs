// Stand-in for Microsoft.Office.Core.MsoAppLanguageID (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2,
    }
}
