/*
 * Declares one method that switches UI widgets on or off through a single boolean.
 */
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.sharepoint.sidebar
{
	public interface IUIWidgetsHandler
	{
		void enableUIWidgets(bool enabled);
	}
}
