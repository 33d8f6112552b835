// Stand-in for java.sql.Statement (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public interface Statement
    {
        ResultSet executeQuery(string sql);
        int executeUpdate(string sql);
        void addBatch(string sql);
        int[] executeBatch();
        void close();
    }
}
