/*
 * Result of a createContentNode call, holding the resolved node and a view id.
 */
namespace com.daltedor.contentlibrary
{
	public class OutputNodeInfo
	{
		public ContentNode node;
		public string defaultViewId;
	}
}
