// Stand-in for org.eclipse.jface.bindings.TriggerSequence (JFace): a sequence of triggers (key strokes) that runs a command

namespace org.eclipse.jface.bindings
{
    public abstract class TriggerSequence : java.lang.Object
    {
        protected internal readonly object[] triggers;

        protected TriggerSequence(object[] triggers) { this.triggers = triggers; }

        public override bool equals(object o)
        {
            if (!(o is TriggerSequence t) || t.GetType() != GetType() || t.triggers.Length != triggers.Length) return false;
            for (int i = 0; i < triggers.Length; i++) if (!triggers[i].Equals(t.triggers[i])) return false;
            return true;
        }

        public override int hashCode()
        {
            int h = 0;
            foreach (object t in triggers) h = h * 31 + t.GetHashCode();
            return h;
        }
    }
}
