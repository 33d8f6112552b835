/*
 * Registration point for listeners that want property change notifications from this source.
 */
namespace com.daltedor.sharepoint.sidebar.properties {

	public interface PropertyChangedProvider {
		void addPropertyChangedListener(PropertyChangedListener pcl);
		void removePropertyChangedListener(PropertyChangedListener pcl);
	}
}
