/*
 * Runnable that SPShareDialog.open hands to asyncExec; when it runs, it passes the stored dialog
 * to the static dialog hook.
 */
using com.daltedor.common;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class DialogOpenHookRunnable : Object, Runnable
	{
		internal SPShareDialog dialog;
		internal DialogOpenHookRunnable(SPShareDialog spsd)
		{
			dialog = spsd;
		}
		public virtual void run()
		{
			SPShareDialog.dialogHook.onDialogOpen(dialog);
		}
	}
}
