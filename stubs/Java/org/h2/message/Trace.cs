// Stand-in for org.h2.message.Trace (the H2 database, served by IKVM in the product): named by the patched
// org.h2.util.CacheWriter interface; nothing in the project makes or reads one.
namespace org.h2.message
{
    public class Trace : java.lang.Object
    {
    }
}
