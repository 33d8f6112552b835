/*
 * A Document list item that reports whether it has attachments.
 */
namespace com.daltedor.contentlibrary {

public interface CustomListItem : Document {

	bool hasAttachments();
}
}
