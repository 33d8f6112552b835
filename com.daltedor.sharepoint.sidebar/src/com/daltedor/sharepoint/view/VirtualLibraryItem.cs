using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Library that the server builds from a query (a team's or group's shared documents) rather
	/// than a real list; shown with its own tooltip wording.
	/// </summary>
	public class VirtualLibraryItem : LibraryItem
	{
		public VirtualLibraryItem(ContentLibrary lib, ISiteConfiguration configuration)
			: base(lib, configuration, SideBarMessages.VirtualLibraryItemTooltipPattern)
		{
		}
	}
}
