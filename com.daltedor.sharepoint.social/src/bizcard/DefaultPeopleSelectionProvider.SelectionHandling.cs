using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.viewers;
using org.eclipse.ui;

namespace com.daltedor.sharepoint.social.bizcard
{
	public partial class DefaultPeopleSelectionProvider
	{
		/// <summary>Makes sure the class is initialized (called from subclasses' static initializers).</summary>
		internal static void ClassInit()
		{
		}

		/// <summary>
		/// Passes a people selection (the selection itself, or the first element of a structured
		/// one) to the listeners. Returns false for any other selection.
		/// </summary>
		protected internal virtual bool handleSelection(IWorkbenchPart part, ISelection selection, int currentCallId)
		{
			if (selection is IPeopleSelectionEvent)
			{
				notifyListeners((IPeopleSelectionEvent)selection, currentCallId);
				return true;
			}
			if (selection is IStructuredSelection && !selection.isEmpty())
			{
				return notifyPeopleSelectionListeners(currentCallId, ((IStructuredSelection)selection).getFirstElement());
			}
			return false;
		}
	}
}
