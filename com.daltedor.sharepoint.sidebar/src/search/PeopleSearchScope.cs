using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// Base of the people search scopes.
	/// </summary>
	public abstract class PeopleSearchScope : SearchScope.Adapter
	{
		public PeopleSearchScope()
			: base(SearchScope.Type.PeopleSearch)
		{
		}

		public override string getWatermark()
		{
			return SideBarMessages.SearchPeopleOnSocialServer;
		}
	}
}
