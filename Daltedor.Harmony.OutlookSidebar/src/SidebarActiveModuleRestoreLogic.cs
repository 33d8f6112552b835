/*
 * Restores which sidebar module is selected in a shelf control, using a persisted configuration
 * value as the module name.
 */
using System.Windows.Forms;
using com.daltedor.configurations;
using Daltedor.Harmony.UI;
using com.daltedor.utils;

namespace Daltedor.Harmony.OutlookSidebar
{
    class SidebarActiveModuleRestoreLogic
    {
         /// <summary>
         /// Reads and writes the persisted name through the SidebarActiveModule configuration
         /// element.
         /// </summary>
         public string ActiveModule
        {
            get
            {
                return ((BaseConfigurationElement)IHarmonyConfiguration.SidebarActiveModule).getValue();
            }
            set
            {
                ((BaseConfigurationElement)IHarmonyConfiguration.SidebarActiveModule).setValue(value);
            }
        }

         /// <summary>
         /// Does nothing for a control that is not a ShelfControl. With no stored name, the first
         /// widget's module is stored and chosen, so Widgets needs an entry then. A name that
         /// matches no widget leaves the selection unchanged.
         /// </summary>
         public void ReselectActiveModule(Control shelfControl, Sidebar sidebar)
         {
             if (!(shelfControl is global::Daltedor.Harmony.UI.ShelfControl))
                 return;

             if (CultureUtils.isEmpty(ActiveModule))
                 ActiveModule = sidebar.Widgets[0].Module.Name;

             IWidget widget = sidebar.Widgets.Find(w => w.Module.Name == ActiveModule);
             if (widget != null)
                 ((ShelfControl)shelfControl).SelectedControl = widget.Control;
         }

    }
}
