// Stand-in for javax.sql.DataSource (the Java class library, served by IKVM in the product).
namespace javax.sql
{
    public interface DataSource
    {
        java.sql.Connection getConnection();
    }
}
