using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// ATTACHTAXONOMY: the host names an item (by id) whose metadata must be completed before its
	/// window may close. The item is put under the sidebar's properties change handler, which the
	/// HIDEWINDOW check then consults.
	/// </summary>
	public class AttachTaxonomyOperation : com.daltedor.sharepoint.sidebar.messaging.DirectMessage.UIAsync
	{
		public AttachTaxonomyOperation()
			: base()
		{
		}

		protected internal override void aUIHandle(string[] msgParams)
		{
			if (msgParams.Length == 0 || _sidebar == null)
			{
				return;
			}
			ViewItem item = _sidebar.getModel().getNavigationContent().getViewItemById(msgParams[0]);
			if (item == null)
			{
				return;
			}
			PropertiesChangeHandler handler = _sidebar.getPropChangeHandler();
			if (handler == null)
			{
				handler = new PropertiesChangeHandler(_sidebar.getCurrentLocation(), _sidebar, PropertiesChangeHandler.Context.Upload);
				_sidebar.setPropChangeHandler(null, handler);
			}
			handler.addViewItem(item, null);
		}
	}
}
