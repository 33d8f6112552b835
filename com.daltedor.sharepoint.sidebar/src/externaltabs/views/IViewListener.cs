namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// Hears the ViewEvents of the views of a views tab (query started/ended, updates changed...).
	/// </summary>
	public interface IViewListener : com.daltedor.sharepoint.sidebar.events.IEventListener
	{
	}
}
