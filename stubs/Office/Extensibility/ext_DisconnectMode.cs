// Stand-in for Extensibility.ext_DisconnectMode (the COM add-in connection interface of Office).
namespace Extensibility
{
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1,
    }
}
