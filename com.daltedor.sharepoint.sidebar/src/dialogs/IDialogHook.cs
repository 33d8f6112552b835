/*
 * Hook handed a JFace Dialog through onDialogOpen.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface IDialogHook
	{
		void onDialogOpen(org.eclipse.jface.dialogs.Dialog dialog);
	}
}
