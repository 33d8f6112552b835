// Stand-in for org.eclipse.ui.application.ActionBarAdvisor (the Eclipse workbench): makes a window's actions and fills its menu bar and cool bar with them
using System.Collections.Generic;
using org.eclipse.jface.action;

namespace org.eclipse.ui.application
{
    public class ActionBarAdvisor : java.lang.Object
    {
        public const int FILL_PROXY = 0x01;
        public const int FILL_MENU_BAR = 0x02;
        public const int FILL_COOL_BAR = 0x04;
        public const int FILL_STATUS_LINE = 0x08;

        private readonly IActionBarConfigurer actionBarConfigurer;
        private readonly Dictionary<string, IAction> actions = new Dictionary<string, IAction>();

        public ActionBarAdvisor(IActionBarConfigurer configurer) { actionBarConfigurer = configurer; }

        /// <summary>Makes the actions (unless only a proxy fill is asked for) and fills the bars asked for.</summary>
        public virtual void fillActionBars(int flags)
        {
            if ((flags & FILL_PROXY) == 0) makeActions(actionBarConfigurer.getWindowConfigurer().getWindow());
            if ((flags & FILL_MENU_BAR) != 0) fillMenuBar(actionBarConfigurer.getMenuManager());
            if ((flags & FILL_COOL_BAR) != 0) fillCoolBar(actionBarConfigurer.getCoolBarManager());
        }

        protected virtual void makeActions(IWorkbenchWindow window) { }

        protected virtual void fillMenuBar(IMenuManager menuBar) { }

        protected virtual void fillCoolBar(ICoolBarManager coolBar) { }

        /// <summary>Keeps the action (by id) for the window's key bindings and for disposal.</summary>
        protected internal virtual void register(IAction action)
        {
            string id = action.getId();
            if (id == null) throw new java.lang.IllegalArgumentException("Action must not have null id");
            actions[id] = action;
            actionBarConfigurer.registerGlobalAction(action);
        }

        public virtual void dispose()
        {
            foreach (IAction a in actions.Values) (a as org.eclipse.ui.actions.ActionFactory.IWorkbenchAction)?.dispose();
            actions.Clear();
        }
    }
}
