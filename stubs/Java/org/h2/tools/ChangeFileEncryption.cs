// Stand-in for org.h2.tools.ChangeFileEncryption (the H2 database, served by IKVM in the product).
// The SQLite files behind the JdbcConnectionPool stand-in carry no cipher (the system libsqlite3 has none), so
// changing a file's encryption is refused with an SQLException, after the arguments and the database are checked.
namespace org.h2.tools
{
    public class ChangeFileEncryption : java.lang.Object
    {
        public static void main(string[] args)
        {
            string dir = ".", db = null, cipher = null;
            for (int i = 0; args != null && i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-dir": dir = args[++i]; break;
                    case "-db": db = args[++i]; break;
                    case "-cipher": cipher = args[++i]; break;
                    case "-decrypt": case "-encrypt": i++; break;
                    default: throw new java.sql.SQLException("Unsupported option: " + args[i]);
                }
            }
            if (db != null && !System.IO.File.Exists(System.IO.Path.Combine(dir, db + ".h2.db")))
                throw new java.sql.SQLException("Database \"" + db + "\" not found in " + dir);
            throw new java.sql.SQLException("Feature not supported: \"CIPHER " + cipher + "\"");
        }
    }
}
