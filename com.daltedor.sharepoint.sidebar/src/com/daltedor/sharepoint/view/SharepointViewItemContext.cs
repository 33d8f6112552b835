using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// An item that stands for a SharePoint node, with the site configuration it was reached by.
	/// </summary>
	public interface SharepointViewItemContext
	{
		ContentNode getContentNode();

		ISiteConfiguration getConfiguration();
	}
}
