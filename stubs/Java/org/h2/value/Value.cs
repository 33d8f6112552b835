// Stand-in for org.h2.value.Value (the H2 database, served by IKVM in the product): named by the patched
// org.h2.result.SearchRow interface; nothing in the project makes or reads one.
namespace org.h2.value
{
    public abstract class Value : java.lang.Object
    {
    }
}
