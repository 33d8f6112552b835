/*
 * Carries the data a version-history repeater needs to build one card: the version, the user
 * selection info, the document item and the sidebar, each exposed through a getter. The item
 * reports itself as top-level in every case.
 */
namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
	using VersionInfo = com.daltedor.contentlibrary.VersionInfo;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using IProfileActionsProvider = com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider;
	using RepeaterItem = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem;
	using PropertyChangeEvent = java.beans.PropertyChangeEvent;
	using PropertyChangeListener = java.beans.PropertyChangeListener;
	using EventListener = java.util.EventListener;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;

	public class VersionInfoRepeaterItem : RepeaterItem, PropertyChangeListener
	{
		private VersionInfo _versionInfo;
		private UserSelectionInfo _userInfo;
		private IProfileActionsProvider _actionsProvider;
		private SideBarViewPart _sidebar;
		private DocumentItem _item;

		public virtual VersionInfo getVersionInfo()
		{
			return _versionInfo;
		}

		/// <summary>
		/// References are stored as given, with no null checks, and are read back through the
		/// getters.
		/// </summary>
		public VersionInfoRepeaterItem(VersionInfo vInfo, UserSelectionInfo userInfo, DocumentItem docItem, SideBarViewPart sidebar) : base()
		{
			this._versionInfo = vInfo;
			this._userInfo = userInfo;
			this._sidebar = sidebar;
			this._item = docItem;
		}

		public virtual UserSelectionInfo getUserSelectionInfo()
		{
			return _userInfo;
		}

		public virtual DocumentItem getDocumentItem()
		{
			return _item;
		}

		public virtual SideBarViewPart getSidebar()
		{
			return _sidebar;
		}

		public virtual void propertyChange(PropertyChangeEvent arg0)
		{
		}

		public virtual bool isTopLevel()
		{
			return true;
		}
	}

}
