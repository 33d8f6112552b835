/*
 * Predicate that tests a SidebarModel and returns whether it matches.
 */
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.model;

namespace com.daltedor.sharepoint.sidebar.broadcast
{
	public interface IOperationCondition
	{
		bool match(SidebarModel model);
	}
}
