// Stand-in for org.eclipse.jface.bindings.Binding (JFace): a trigger sequence bound to a command

namespace org.eclipse.jface.bindings
{
    public class Binding : java.lang.Object
    {
        private readonly TriggerSequence trigger;
        private readonly string commandId;

        public Binding(TriggerSequence trigger, string commandId)
        {
            this.trigger = trigger;
            this.commandId = commandId;
        }

        public virtual TriggerSequence getTriggerSequence() => trigger;
    }
}
