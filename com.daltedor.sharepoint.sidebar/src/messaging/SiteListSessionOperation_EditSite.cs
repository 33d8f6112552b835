/*
 * Edits an existing site in place; the third parameter is the site's index in the session list.
 */
using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;

using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public class EditSite : SiteListSessionOperation.BaseEditSiteOperation
		{
			
			public EditSite(SideBarViewPart sidebar, com.daltedor.common.IMessage message) : base(sidebar, message, 3, false)
			{
			}
			
			protected internal override ISiteConfiguration createConfig()
			{
				// Returns the list's own object, so the dialog's changes land directly in the
				// session.
				return (ISiteConfiguration) SiteListSessionOperation.getList(this._message).get(global::java.lang.Integer.parseInt(this.getParam(2)));
			}
		}
	}
}
