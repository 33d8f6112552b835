/*
 * Wrapper around an SWT Item offering keyed data, text, a disposed check and the parent Composite.
 */
using IKVM.Attributes;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	public interface RepeaterControlItem
	{
		object getData(string key);

		Item getItem();

		void setData(string key, object value);

		void setText(string text);

		bool isDisposed();

		Composite getParent();
	}
}
