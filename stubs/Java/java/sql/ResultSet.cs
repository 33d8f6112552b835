// Stand-in for java.sql.ResultSet (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public interface ResultSet
    {
        bool next();
        string getString(int columnIndex);
        string getString(string columnLabel);
        int getInt(int columnIndex);
        int getInt(string columnLabel);
        long getLong(int columnIndex);
        bool getBoolean(int columnIndex);
        double getDouble(int columnIndex);
        Timestamp getTimestamp(int columnIndex);
        object getObject(int columnIndex);
        bool wasNull();
        ResultSetMetaData getMetaData();
        void close();
    }
}
