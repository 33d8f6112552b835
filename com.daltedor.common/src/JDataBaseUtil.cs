/*
 * Wraps H2 helpers that create and dispose a pooled data source and encrypt an existing database's
 * files.
 */
using System;
using javax.sql;
using org.h2.jdbcx;
using org.h2.tools;

namespace com.daltedor.common
{
	
	public class JDataBaseUtil : java.lang.Object
	{
		
		[IKVM.Attributes.LineNumberTable(10)]
		public JDataBaseUtil()
		{
		}
		
		[IKVM.Attributes.LineNumberTable(14)]
		public static DataSource createDataSource(string url, string user, string password)
		{
			return JdbcConnectionPool.create(url, user, password);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 138, 162, 105, 110
			})]
		public static void  disposeDataSource(DataSource dataSource)
		{
			// Only H2 connection pools are disposed, and any other DataSource is left as it is.
			if (dataSource is JdbcConnectionPool)
			{
				((JdbcConnectionPool) dataSource).dispose();
			}
		}
		
		[IKVM.Attributes.Throws(new string[]{"java.sql.SQLException"})]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 136, 98, 104, 105, 101, 105, 101, 105, 105,
				105, 133, 105
			})]
		public static void  encryptDatabase(string dbName, string dbPath, string dbPassword)
		{
			// Runs H2's file-encryption tool with AES and the given password on database dbName in
			// directory dbPath, and failures surface as SQLException.
			ChangeFileEncryption.main(new string[]{"-dir", dbPath, "-db", dbName, "-cipher", "AES", "-encrypt", dbPassword});
		}
	}
}
