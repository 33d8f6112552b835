/*
 * Shows a JFace Dialog and returns an int result, and supplies a DefaultTaxonomyContext.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface IDialogHandler
	{
		int showDialog(org.eclipse.jface.dialogs.Dialog dialog);

		global::com.daltedor.sharepoint.sidebar.taxonomy.DefaultTaxonomyContext getTaxonomyContext();
	}
}
