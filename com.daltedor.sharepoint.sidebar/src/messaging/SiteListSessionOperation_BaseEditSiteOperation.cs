/*
 * Shows the add/edit site dialog in an embedded shell and, when the user confirms, updates the
 * session list and replies with the site's info.
 */
using AddSiteDialog = com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog;

using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;

using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;

using Shell = org.eclipse.swt.widgets.Shell;
using Window = org.eclipse.jface.window.Window;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public partial class SiteListSessionOperation
	{
		
		public abstract partial class BaseEditSiteOperation : UIMessageOperation
		{
			protected internal override void runInUI()
			{
				ISiteConfiguration config = this.createConfig();
				Shell shell = MessageOperation.createEmbeddedShell(this.getParam(1));
				try
				{
					// The whole session list is handed to the dialog together with the
					// configuration being edited.
					AddSiteDialog dialog = new AddSiteDialog(shell, config, (!this._isNewSite) ? AddSiteDialog.Mode.EDIT_SITE : AddSiteDialog.Mode.ADD_SITE, SiteListSessionOperation.getList(this._message));
					if (dialog.open() != Window.OK)
					{
						// On cancel, the reply carries no site info and the session list is left
						// untouched.
						this.replySuccess();
						return;
					}
				}
				finally
				{
					// The shell is disposed on both the OK and the cancel path, because the early
					// return still passes through finally.
					shell.dispose();
				}
				// EditSite's config is already in the list, so only new sites are appended.
				if (this._isNewSite)
				{
					SiteListSessionOperation.getList(this._message).add(config);
				}
				SiteListSessionOperation.replySiteInfo(this._message, config);
			}
			
			protected internal BaseEditSiteOperation(SideBarViewPart sidebar, com.daltedor.common.IMessage message, int paramsNum, bool isNewSite) : base(sidebar, message, paramsNum)
			{
				this._isNewSite = isNewSite;
			}

			private readonly bool _isNewSite;

			protected internal abstract ISiteConfiguration createConfig();
		}
	}
}
