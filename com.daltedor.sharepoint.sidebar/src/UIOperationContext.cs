/*
 * Supplies a SideBarViewPart and an SWT Shell to code that runs UI operations.
 */
using IKVM.Attributes;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
	public interface UIOperationContext
	{
		SideBarViewPart getViewPart();

		Shell getShell();
	}
}
