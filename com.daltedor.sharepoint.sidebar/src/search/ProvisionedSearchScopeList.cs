using com.daltedor.settings;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// The provisioned search scopes, in their sort order.
	/// </summary>
	public class ProvisionedSearchScopeList : ProvisionedList
	{
		public ProvisionedSearchScopeList(ISettingsProvider settings, string path)
			: base(settings, path)
		{
		}

		public virtual ProvisionedSearchScope[] getSearchScopes()
		{
			java.util.ArrayList scopes = new java.util.ArrayList();
			for (IProvisionedListIterator it = getIterator(VisibleFilter); it.moveNext(); )
			{
				scopes.add(it.getCurrent());
			}
			return (ProvisionedSearchScope[])scopes.toArray(new ProvisionedSearchScope[0]);
		}

		protected internal override ProvisionedListItem CreateNewItem(ISettingsProvider settings, string path)
		{
			return new ProvisionedSearchScope(settings, path);
		}
	}
}
