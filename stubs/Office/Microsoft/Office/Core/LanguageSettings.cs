// Stand-in for Microsoft.Office.Core.LanguageSettings (the Office shared object model; Office is the host program).
// Office's languages: those of the current UI culture.
using System.Globalization;

namespace Microsoft.Office.Core
{
    public interface LanguageSettings
    {
        int get_LanguageID(MsoAppLanguageID Id);
    }

    public class LanguageSettingsClass : LanguageSettings
    {
        public int get_LanguageID(MsoAppLanguageID Id) => CultureInfo.CurrentUICulture.LCID;
    }
}
