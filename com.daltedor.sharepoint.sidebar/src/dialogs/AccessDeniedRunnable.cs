/*
 * Queued by ShareDialogBase when the view model does not allow sharing. If the shell still exists,
 * it shows the access-deny message under the shell title, sets return code 1 and closes the
 * dialog.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class AccessDeniedRunnable : java.lang.Object, java.lang.Runnable
	{
		internal ShareDialogBase owner;

		internal AccessDeniedRunnable(ShareDialogBase owner)
		{
			this.owner = owner;
		}

		public virtual void run()
		{
			if (!com.daltedor.common.JUIUtil.isDisposedOrNull(owner.getShell()))
			{
				com.daltedor.common.JUIUtil.openErrorMessageBox(owner.getShell().getText(), ((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).getAccessDenyMessage(), owner.getShell());
				ShareDialogBase.accessSetReturnCode(owner, 1);
				owner.close();
			}
		}
	}
}
