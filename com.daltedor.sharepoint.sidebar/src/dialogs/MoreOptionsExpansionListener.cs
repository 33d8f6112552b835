/*
 * When the More options section expands or collapses, this resets the dialog area's width to 450
 * scaled pixels, keeps its current height, and then packs the shell so the window resizes to fit.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.toolkit;
using java.lang;
using org.eclipse.swt.widgets;
using org.eclipse.ui.forms.events;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class MoreOptionsExpansionListener : ExpansionAdapter
	{
		internal SPShareDialog dialog;
		internal MoreOptionsExpansionListener(SPShareDialog spsd)
		{
			dialog = spsd;
		}
		public override void expansionStateChanged(ExpansionEvent e)
		{
			SPShareDialog.accessDialogArea(dialog).setSize(JUIUtil.scale(450), SPShareDialog.accessDialogArea(dialog).getSize().y);
			dialog.getShell().pack();
		}
	}
}
