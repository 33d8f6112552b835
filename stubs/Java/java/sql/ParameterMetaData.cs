// Stand-in for java.sql.ParameterMetaData (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public interface ParameterMetaData
    {
        int getParameterCount();
    }
}
