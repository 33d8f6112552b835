using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// Menu entry choosing a provisioned search scope; it narrows the current location scope
	/// instead of replacing it.
	/// </summary>
	public class CustomizedSearchScope : SearchScope.Adapter
	{
		private readonly ProvisionedSearchScope _provisionedScope;

		public CustomizedSearchScope(ProvisionedSearchScope provisionedScope)
			: base(SearchScope.Type.CustomScope)
		{
			_provisionedScope = provisionedScope;
		}

		public override string getMenuEntry()
		{
			return _provisionedScope.getDisplayName();
		}
	}
}
