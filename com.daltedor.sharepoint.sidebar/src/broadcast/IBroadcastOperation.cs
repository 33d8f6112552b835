/*
 * An operation run against a SidebarModel; its Throws attribute declares NavigationFailedException
 * to Java callers of execute.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.broadcast
{
	public interface IBroadcastOperation
	{
		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
		void execute(global::com.daltedor.sharepoint.sidebar.model.SidebarModel model);
	}
}
