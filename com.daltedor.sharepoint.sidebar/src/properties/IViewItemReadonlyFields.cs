using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.properties {

	/**
	 * A Utility interface that defines readonly fields and the reason why they are not editable.
	 */
	public interface IViewItemReadonlyFields {
		
		/**
		 * Returns an array of field names
		 * @return
		 */
		string[] getFields();
		
		/**
		 * Checks to see if a field can be readonly
		 * @param fd
		 * @return
		 */
		bool isReadOnly(FieldDefinition fd, eMultipleDocs md);

		/**
		 * Returns the reason for field read-only part
		 * @param fd
		 * @return
		 */
		string getReadonlyMessage(FieldDefinition fd);

	}
}
