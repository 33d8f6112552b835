/*
 * Hosts widgets and banners for one window, links back to IHarmony and IOutlookWindow, and reads
 * and sets the sidebar mode. TaxonomyContextType and SidebarMode are unnumbered, so Default and
 * Closed are each 0. SetSidebarMode returns a bool, and GetWidget looks a widget up by its module.
 */
using System.Collections.Generic;

namespace Daltedor.Harmony
{
	public enum TaxonomyContextType
	{
		Default,
		Attachments,
		EMailMessage,
		TaxonomyContextNoFolder,
		BeforeClose
    }
    
    public enum SidebarMode
    {
        Closed,
        Normal,
        Collapsed,
        /// <summary>
        /// Not a sidebar state: marks that no mode was recorded.
        /// </summary>
        Modern,

    }

	public interface IWidgetHost : IMainWindowAccess, IEventsProvider
	{
        IHarmony Harmony { get;}
        IOutlookWindow OutlookWindow { get;}
        IEnumerable<IWidget> Widgets { get;}
        SidebarMode SidebarMode { get;}

        bool SetSidebarMode(SidebarMode mode);
		void	AddBanner(IBanner banner);
        void AddWidget(IWidget widget);
		IWidget	GetWidget(IModule module);
	    void	InitSidebar();

        void ShowOnlineHelp();
        void Close();
	}
}
