/*
 * Hook handed an AddSiteDialog through onDialogOpen, so an implementer can act on it.
 */
using IKVM.Attributes;
using ikvm.lang;
using java.lang;
using org.eclipse.jface.dialogs;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface IAddSiteDialogHook
	{
		void onDialogOpen(com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog asd);
	}
}
