/*
 * Two marker instances, Advanced and Simple, carrying no data and told apart only by reference.
 */
namespace com.daltedor.contentlibrary.search
{
	public class QueryLanguage
	{
        public static QueryLanguage Advanced = new QueryLanguage();
        public static QueryLanguage Simple = new QueryLanguage();

        private QueryLanguage()
        {
        }
	}
}
