// Stand-in for org.h2.util.CacheObject (the H2 database, served by IKVM in the product): the base of cached pages
// that the patched H2 cache interfaces in com.daltedor.common name; nothing in the project makes or reads one.
namespace org.h2.util
{
    public abstract class CacheObject : java.lang.Object
    {
    }
}
