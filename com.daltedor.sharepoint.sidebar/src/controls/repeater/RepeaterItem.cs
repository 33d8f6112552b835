/*
 * Repeater element that also listens for java.beans property changes and reports whether it is top
 * level.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Implements(new string[] { "java.beans.PropertyChangeListener" })]
	public interface RepeaterItem : java.beans.PropertyChangeListener, java.util.EventListener
	{
		bool isTopLevel();
	}
}
