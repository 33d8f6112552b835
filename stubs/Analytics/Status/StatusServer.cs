// Stand-in for the licence-status service the add-in reports usage to (the REST service an installation names under
// HKCU Software\Daltedor\Harmony "IP Server URL", read by HarmonyConfig.EntRestServiceURl): it keeps each report posted
// to it and, as a licence server stands in here, refuses every installation (its answer is the status "invalid": the
// installation is not licensed).
namespace Analytics
{
    public sealed class StatusServer : LocalService
    {
        public StatusServer() : base("/status/", "{\"status\":\"invalid\"}") { }
    }
}
