// Stand-in for java.sql.Connection (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public interface Connection
    {
        Statement createStatement();
        PreparedStatement prepareStatement(string sql);
        void setAutoCommit(bool autoCommit);
        void setReadOnly(bool readOnly);
        void commit();
        void rollback();
        void close();
    }
}
