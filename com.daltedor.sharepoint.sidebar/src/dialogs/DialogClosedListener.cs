/*
 * Receives a JFace Dialog through dialogClosed.
 */
using IKVM.Attributes;
using org.eclipse.jface.dialogs;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface DialogClosedListener
	{
		void dialogClosed(Dialog dialog);
	}
}
