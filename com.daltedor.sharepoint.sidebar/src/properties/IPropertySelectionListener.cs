/*
 * Receives the object that became selected when a property selection changes.
 */
namespace com.daltedor.sharepoint.sidebar.properties {

	public interface IPropertySelectionListener {

		void propertySelectionChanged(object obj);

	}
}
