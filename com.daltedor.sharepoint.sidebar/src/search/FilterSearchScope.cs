using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// Base of the scopes that filter the shown list as the user types.
	/// </summary>
	public abstract class FilterSearchScope : SearchScope.Adapter
	{
		public FilterSearchScope()
			: base(SearchScope.Type.Filter)
		{
		}

		public override string getWatermark()
		{
			return SideBarMessages.TypeHereToFilter;
		}
	}
}
