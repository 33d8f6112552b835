/*
 * Pairs an update query with its positional arguments, which DBExtMethods.executeUpdates binds in
 * order through executeUpdate.
 */
namespace com.daltedor.contentlibrary.syncOffline.storage
{
    public class SQLUpdate
    {
        public readonly string updateQuery;
        public readonly object[] args;

        public SQLUpdate(string updateQuery, params object[] args)
        {
            this.updateQuery = updateQuery;
            this.args = args;
        }
    }
}
