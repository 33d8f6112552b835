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

        public object getApplicationContext() => _applicationContext;
        public string getParameter(string parameterId) => (string)_parameters.get(parameterId);
        public java.util.Map getParameters() => _parameters;
        public object getTrigger() => _trigger;
    }
}
