// Stand-in for Extensibility.ext_ConnectMode (the COM add-in connection interface of Office).
namespace Extensibility
{
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup = 0,
        ext_cm_Startup = 1,
    }
}
