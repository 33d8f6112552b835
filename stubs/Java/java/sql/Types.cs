// Stand-in for java.sql.Types (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public class Types : java.lang.Object
    {
        public const int BIT = -7, TINYINT = -6, SMALLINT = 5, INTEGER = 4, BIGINT = -5, FLOAT = 6, REAL = 7, DOUBLE = 8,
            NUMERIC = 2, DECIMAL = 3, CHAR = 1, VARCHAR = 12, LONGVARCHAR = -1, DATE = 91, TIME = 92, TIMESTAMP = 93,
            VARBINARY = -3, NULL = 0, OTHER = 1111, BLOB = 2004, CLOB = 2005, BOOLEAN = 16, LONGNVARCHAR = -16;
    }
}
