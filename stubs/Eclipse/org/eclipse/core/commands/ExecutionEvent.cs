// Stand-in for org.eclipse.core.commands.ExecutionEvent (Eclipse commands): the parameters, trigger and
// application context of one command execution.
namespace org.eclipse.core.commands
{
    public sealed class ExecutionEvent : java.lang.Object
    {
        private readonly java.util.Map _parameters;
        private readonly object _trigger;
        private readonly object _applicationContext;

        public ExecutionEvent(java.util.Map parameters, object trigger, object applicationContext)
        {
            _parameters = parameters ?? new java.util.HashMap();
            _trigger = trigger;
            _applicationContext = applicationContext;
        }
    }
}
