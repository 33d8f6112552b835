/*
 * A sidebar tab whose personal control can be refreshed on demand.
 */
namespace com.daltedor.sharepoint.sidebar.tabs {

	public interface IDocumentTab : ISidebarTab  {
		
		void refreshPersonalControl();
	}
}
