/*
 * A Folder handled as a document set, with its own access URL.
 */
namespace com.daltedor.contentlibrary {

	public interface DocumentSet : Folder {
		string getAccessUrl(bool useDcoumentId);
	}
}
