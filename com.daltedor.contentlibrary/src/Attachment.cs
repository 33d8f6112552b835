/*
 * Contract for an attachment that reports its URL and owner ID.
 */
namespace com.daltedor.contentlibrary {

	public interface Attachment {
		string getAttachentUrl();

		string getOwnerID();
	}
}
