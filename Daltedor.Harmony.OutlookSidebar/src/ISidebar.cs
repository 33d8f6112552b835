/*
 * Sets out what a sidebar offers: a window handle, a display mode, a widget host and widget list,
 * banners, toolbar state, saving and restoring state, a close check, disposal and events.
 */
using System;
using System.Collections.Generic;

namespace Daltedor.Harmony.OutlookSidebar {
    
    public interface ISidebar : IDisposable, IEventsProvider {

        void Attach();

        IntPtr Handle { get; }

        bool IsDisposed { get; }

        SidebarMode SidebarMode { get; }

	    bool SetSidebarMode(SidebarMode mode);

        IWidgetHost WidgetHost { get; }

        List<IWidget> Widgets { get; }
		
		void AddBanner(IBanner banner);
        void AddWidget(IWidget widget);
        
        void EnableToolbar(bool enabled);

        IWidget GetWidget(IModule module);

        void RestoreState(bool fullyOpen);

        void SaveState();
		
		void SelectWidget(IWidget widget);

        void ShouldClose(CloseArgs closeArgs);
    }
}
