// Stand-in for java.sql.PreparedStatement (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public interface PreparedStatement : Statement
    {
        ResultSet executeQuery();
        int executeUpdate();
        void addBatch();
        void setString(int parameterIndex, string x);
        void setInt(int parameterIndex, int x);
        void setLong(int parameterIndex, long x);
        void setBoolean(int parameterIndex, bool x);
        void setDouble(int parameterIndex, double x);
        void setTimestamp(int parameterIndex, Timestamp x);
        void setObject(int parameterIndex, object x);
        ParameterMetaData getParameterMetaData();
    }
}
