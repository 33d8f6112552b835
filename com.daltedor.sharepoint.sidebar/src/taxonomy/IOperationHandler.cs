/*
 * Hooks called when an operation starts and ends, each handler carrying a priority and key.
 */
using com.daltedor.sharepoint.sidebar.dialogs;

namespace com.daltedor.sharepoint.sidebar.taxonomy {

	public interface IOperationHandler {
		
		bool onOperationStart(int i, object o, IDialogHandler idh);
		bool onOperationEnd(int i, object o, IDialogHandler idh);
		int getPriority();
		string getKey();

	}
}
