/*
 * Share dialog built entirely on ShareDialogBase and its view model; its title-area and enableUI
 * overrides only call the base behaviour.
 */
using org.eclipse.swt.widgets;



namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class ShareDialog : ShareDialogBase
	{
		public ShareDialog(Shell parentShell, ShareDialogBaseViewModel viewModel) : base(parentShell, viewModel)
		{
		}

		protected internal override void createTitleArea(org.eclipse.swt.widgets.Composite composite)
		{
			base.createTitleArea(composite);
		}

		protected internal override void enableUI()
		{
			base.enableUI();
		}

	}
}
