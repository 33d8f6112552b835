namespace com.daltedor.sharepoint.sidebar.properties
{
	/// <summary>Name the property editors' dialogs and messages carry: the product's name.</summary>
	public sealed class PropertyControlsPlugin
	{
		public static string PLUGIN_NAME
		{
			get
			{
				return SideBarMessages.MSProductName;
			}
		}

		private PropertyControlsPlugin()
		{
		}
	}
}
