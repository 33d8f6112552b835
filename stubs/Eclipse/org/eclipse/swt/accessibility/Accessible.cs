// Stand-in for org.eclipse.swt.accessibility.Accessible (a control's accessibility object: keeps listeners and
// relations, answers requests by asking its listeners).
using System.Collections.Generic;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.accessibility
{
    public class Accessible : java.lang.Object
    {
        private readonly Control control;
        private readonly List<AccessibleListener> listeners = new List<AccessibleListener>();
        private readonly List<AccessibleControlListener> controlListeners = new List<AccessibleControlListener>();
        private readonly List<KeyValuePair<int, Accessible>> relations = new List<KeyValuePair<int, Accessible>>();

        public Accessible(Control control) { this.control = control; }

        public virtual Control getControl() => control;

        public virtual void addAccessibleListener(AccessibleListener l) { checkNull(l); listeners.Add(l); }
        public virtual void addAccessibleControlListener(AccessibleControlListener l) { checkNull(l); controlListeners.Add(l); }

        private static void checkNull(object o)
        {
            if (o == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
        }

        public virtual void addRelation(int type, Accessible target)
        {
            checkNull(target);
            relations.Add(new KeyValuePair<int, Accessible>(type, target));
        }

        public virtual void selectionChanged() { }
    }
}
