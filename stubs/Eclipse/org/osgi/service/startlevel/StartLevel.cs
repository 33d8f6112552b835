// Stand-in for org.osgi.service.startlevel.StartLevel (OSGi start level service).
namespace org.osgi.service.startlevel
{
    public interface StartLevel
    {
        int getStartLevel();
    }
}
