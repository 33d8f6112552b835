/*
 * Outlook message class strings in IPM.POST form, kept as compile-time constants.
 */
namespace Daltedor.Harmony.Utils
{
    public static class ObvaroMessageClasses
    {
        public const string OutlookRulesError = "IPM.POST.OBVARO.ERROR";
        public const string OutlookRulesInfo = "IPM.POST.OBVARO.INFO";

    }
}
