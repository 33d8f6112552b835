// Stand-in for org.eclipse.ui.actions.ActionFactory (the Eclipse workbench): makes the workbench's standard actions (quit, about, help contents, find, up...) for a window
using org.eclipse.jface.action;

namespace org.eclipse.ui.actions
{
    public abstract class ActionFactory : java.lang.Object
    {
        /// <summary>An action made for one window, disposed with it.</summary>
        public interface IWorkbenchAction : IAction
        {
            void dispose();
        }

        private readonly string actionId;

        protected ActionFactory(string actionId) { this.actionId = actionId; }

        public virtual string getId() => actionId;

        public abstract IWorkbenchAction create(IWorkbenchWindow window);

        public static readonly ActionFactory QUIT = new Quit();
        public static readonly ActionFactory ABOUT = new About();
        public static readonly ActionFactory HELP_CONTENTS = new HelpContents();
        public static readonly ActionFactory FIND = new Retarget("find", "&Find/Replace...");
        public static readonly ActionFactory UP = new Retarget("up", "&Up");
        public static readonly ActionFactory BACK = new Retarget("back", "&Back");
        public static readonly ActionFactory FORWARD = new Retarget("forward", "&Forward");
        public static readonly ActionFactory COPY = new Retarget("copy", "&Copy");
        public static readonly ActionFactory CUT = new Retarget("cut", "Cu&t");
        public static readonly ActionFactory PASTE = new Retarget("paste", "&Paste");
        public static readonly ActionFactory DELETE = new Retarget("delete", "&Delete");
        public static readonly ActionFactory SAVE_AS = new Retarget("saveAs", "Save &As...");
        public static readonly ActionFactory REFRESH = new Retarget("refresh", "Re&fresh");
        public static readonly ActionFactory PROPERTIES = new Retarget("properties", "P&roperties");

        /// <summary>The base of the standard actions.</summary>
        private class WorkbenchAction : Action, IWorkbenchAction
        {
            protected IWorkbenchWindow window;

            internal WorkbenchAction(string id, string text, IWorkbenchWindow window) : base(text)
            {
                setId(id);
                setActionDefinitionId("org.eclipse.ui." + id);
                this.window = window;
            }

            public virtual void dispose() { window = null; }
        }

        private sealed class Quit : ActionFactory
        {
            internal Quit() : base("quit") { }

            public override IWorkbenchAction create(IWorkbenchWindow window) => new QuitAction(window);

            private sealed class QuitAction : WorkbenchAction
            {
                internal QuitAction(IWorkbenchWindow window) : base("quit", "E&xit", window) { }
                public override void run() => window?.getWorkbench().close();
            }
        }

        private sealed class About : ActionFactory
        {
            internal About() : base("about") { }

            public override IWorkbenchAction create(IWorkbenchWindow window) => new AboutAction(window);

            private sealed class AboutAction : WorkbenchAction
            {
                internal AboutAction(IWorkbenchWindow window) : base("about", "&About", window) { }

                public override void run()
                {
                    if (window == null) return;
                    string name = org.eclipse.swt.widgets.Display.getAppName() ?? "";
                    org.eclipse.jface.dialogs.MessageDialog.openInformation(window.getShell(), "About " + name, name);
                }
            }
        }

        private sealed class HelpContents : ActionFactory
        {
            internal HelpContents() : base("helpContents") { }

            public override IWorkbenchAction create(IWorkbenchWindow window) => new HelpAction(window);

            private sealed class HelpAction : WorkbenchAction
            {
                internal HelpAction(IWorkbenchWindow window) : base("helpContents", "&Help Contents", window)
                {
                    setActionDefinitionId("org.eclipse.ui.help.helpContents");
                }

                /// <summary>Runs the handler contributed for the help-contents command, else shows the help.</summary>
                public override void run()
                {
                    var handler = (window?.getWorkbench() as org.eclipse.ui.@internal.Workbench)?.getHandler(getActionDefinitionId());
                    if (handler == null) window?.getWorkbench().getHelpSystem().displayHelp();
                    else if (handler.isEnabled()) handler.execute(new org.eclipse.core.commands.ExecutionEvent(null, null, null));
                }
            }
        }

        /// <summary>An action that runs the handler the active part registered under its id.</summary>
        private sealed class Retarget : ActionFactory
        {
            private readonly string text;

            internal Retarget(string id, string text) : base(id) { this.text = text; }

            public override IWorkbenchAction create(IWorkbenchWindow window) => new RetargetAction(getId(), text, window);

            private sealed class RetargetAction : WorkbenchAction
            {
                internal RetargetAction(string id, string text, IWorkbenchWindow window) : base(id, text, window) { }

                private IAction handler() =>
                    (window?.getActivePage()?.getActivePart()?.getSite() as IViewSite)?.getActionBars().getGlobalActionHandler(getId());

                public override void runWithEvent(org.eclipse.swt.widgets.Event @event)
                {
                    IAction h = handler();
                    if (h != null && h.isEnabled()) h.runWithEvent(@event);
                }

                public override void run() => runWithEvent(null);
            }
        }
    }
}
