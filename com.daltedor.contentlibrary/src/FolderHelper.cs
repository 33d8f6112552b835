/*
 * Converts between one ContentNode and a one-element array, mapping null or an empty array to
 * null.
 */
namespace com.daltedor.contentlibrary
{
    public static class FolderHelper
    {
		public static ContentNode[] toArray(ContentNode node) {
			return node != null ? new[] { node } : null;
		}

		public static ContentNode toSingle(ContentNode[] node)
		{
			return node != null && node.Length > 0 ? node[0] : null;
		}

    }
}
