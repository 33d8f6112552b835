/*
 * Builds the SWT control that shows one user profile inside a parent composite.
 */
using org.eclipse.swt.widgets;

using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.search {

	public interface IPeopleSearchResultControlFactory {
		
		Control createControl(Composite c, UserProfile2 up, UserProfileType upt);

	}
}
