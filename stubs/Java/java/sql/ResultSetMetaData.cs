// Stand-in for java.sql.ResultSetMetaData (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public interface ResultSetMetaData
    {
        int getColumnCount();
        string getColumnName(int column);
        int getColumnType(int column);
    }
}
