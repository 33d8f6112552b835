/*
 * Predicate deciding whether a given ViewItem may be selected.
 */
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using ikvm.lang;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface ItemSelector
	{
		bool canSelect(ViewItem item);
	}
}
