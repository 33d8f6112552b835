namespace com.daltedor.sharepoint.sidebar.properties
{
	using JColl = com.daltedor.common.collections.JColl;
	using PropertiesTabContainer = com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using SWT = org.eclipse.swt.SWT;

	/// <summary>
	/// Opens the full properties form of items over the sidebar: a properties container is put in
	/// the sidebar's top-most stack, and the sidebar listens to it opening and closing.
	/// </summary>
	public sealed class PropertiesFormFactory
	{
		private PropertiesFormFactory()
		{
		}

		public static PropertiesTabContainer openPropertiesForm(SideBarViewPart sidebar, PropertiesTabContainer.PropertiesMode mode, ViewItem[] items, params object[] args)
		{
			if (!JColl.hasElements(items) || sidebar.isDisposed())
			{
				return null;
			}
			PropertiesTabContainer container = new PropertiesTabContainer(sidebar.getTopmostContainer(), SWT.NONE, sidebar.getUIOperationCtx());
			container.addPropertiesTabListener(sidebar);
			ViewItem[] breadCrumbs = sidebar.getNavigationContent() == null || sidebar.getNavigationContent().getNavigationData() == null
				? new ViewItem[0]
				: sidebar.getNavigationContent().getNavigationData().getBreadCrumbs();
			container.createTabs(mode, items, breadCrumbs, args);
			return container;
		}
	}
}
