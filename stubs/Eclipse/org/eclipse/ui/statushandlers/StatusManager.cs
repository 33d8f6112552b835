// Stand-in for org.eclipse.ui.statushandlers.StatusManager (the Eclipse workbench): where the workbench's problems are reported: logged
using org.eclipse.core.runtime;

namespace org.eclipse.ui.statushandlers
{
    public class StatusManager : java.lang.Object
    {
        public const int LOG = 0x01;
        public const int SHOW = 0x02;

        private static readonly StatusManager manager = new StatusManager();

        private StatusManager() { }

        public static StatusManager getManager() => manager;

        public virtual void handle(IStatus status) => handle(status, LOG);

        public virtual void handle(IStatus status, int style)
        {
            if ((style & (LOG | SHOW)) != 0) org.eclipse.core.@internal.runtime.InternalPlatform.log(status);
        }
    }
}
