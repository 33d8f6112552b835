// Stand-in for java.sql.SQLException (the Java class library, served by IKVM in the product).
namespace java.sql
{
    public class SQLException : java.lang.Exception
    {
        public SQLException(string reason) : base(reason) { }
        public SQLException(string reason, System.Exception cause) : base(reason, cause) { }
    }
}
