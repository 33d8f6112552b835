using com.daltedor.common;
using com.daltedor.settings;

namespace com.daltedor.sharepoint.sidebar.search
{
	/// <summary>
	/// A search scope provisioned in the settings under SearchScopeList: its name is the scope sent
	/// with a query, with a display name and an active flag stored beside it.
	/// </summary>
	public class ProvisionedSearchScope : ProvisionedListItem
	{
		public ProvisionedSearchScope(ISettingsProvider settings, string path)
			: base(settings, path)
		{
		}

		public virtual string getScopeName()
		{
			return getName();
		}

		/// <summary>
		/// The stored display name, else the item's default value, else the scope name.
		/// </summary>
		public virtual string getDisplayName()
		{
			string displayName = getProperty(null, "DisplayName");
			if (JTextUtil.IsNullOrEmpty(displayName))
			{
				displayName = getDefaultValue();
			}
			return JTextUtil.IsNullOrEmpty(displayName) ? getScopeName() : displayName;
		}

		public virtual void setDisplayName(string displayName)
		{
			setProperty(null, "DisplayName", displayName);
		}

		public virtual bool getActive()
		{
			return JTextUtil.isTrue(getProperty(null, "Active"));
		}

		public virtual void setActive(bool isActive)
		{
			setProperty(null, "Active", java.lang.Boolean.toString(isActive));
		}
	}
}
