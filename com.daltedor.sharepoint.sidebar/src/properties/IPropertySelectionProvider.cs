/*
 * Lets listeners register and unregister for property selection change notifications.
 */
namespace com.daltedor.sharepoint.sidebar.properties {

	public interface IPropertySelectionProvider {

		void addPropertySelectionListener(IPropertySelectionListener ipsl);
		void removePropertySelectionListener(IPropertySelectionListener ipsl);

	}
}
