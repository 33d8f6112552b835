/*
 * Location picker dialog: create it and listen for closing, then read the return code, the
 * selected IFavorite path, the selected BaseViewItem and the save-as-default choice.
 * getConcreteDialog exposes the JFace Dialog behind it.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface ILocationPickerDialog
	{
		global::com.daltedor.sharepoint.sidebar.favorites.IFavorite getSelectedPath();

		global::com.daltedor.sharepoint.view.BaseViewItem getSelectedItem();

		void addOnClosedListener(DialogClosedListener listener);

		int getReturnCode();

		bool getSaveAsDefault();

		global::org.eclipse.jface.dialogs.Dialog getConcreteDialog();

		void create();
	}
}
