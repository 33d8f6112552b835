/*
 * Reports whether an action should be hidden when it is disabled.
 */
using IKVM.Attributes;
using ikvm.lang;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public interface IActionExtensions
	{
		bool hideIfDisabled();
	}
}
