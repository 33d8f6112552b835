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
        private readonly List<AccessibleTextListener> textListeners = new List<AccessibleTextListener>();
        private readonly List<KeyValuePair<int, Accessible>> relations = new List<KeyValuePair<int, Accessible>>();

        public Accessible(Control control) { this.control = control; }

        public static Accessible internal_new_Accessible(Control control) => new Accessible(control);

        public virtual Control getControl() => control;

        public virtual void addAccessibleListener(AccessibleListener l) { checkNull(l); listeners.Add(l); }
        public virtual void removeAccessibleListener(AccessibleListener l) { checkNull(l); listeners.Remove(l); }
        public virtual void addAccessibleControlListener(AccessibleControlListener l) { checkNull(l); controlListeners.Add(l); }
        public virtual void removeAccessibleControlListener(AccessibleControlListener l) { checkNull(l); controlListeners.Remove(l); }
        public virtual void addAccessibleTextListener(AccessibleTextListener l) { checkNull(l); textListeners.Add(l); }
        public virtual void removeAccessibleTextListener(AccessibleTextListener l) { checkNull(l); textListeners.Remove(l); }

        private static void checkNull(object o)
        {
            if (o == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
        }

        public virtual void addRelation(int type, Accessible target)
        {
            checkNull(target);
            relations.Add(new KeyValuePair<int, Accessible>(type, target));
        }

        public virtual void removeRelation(int type, Accessible target) =>
            relations.RemoveAll(r => r.Key == type && r.Value == target);

        /// <summary>The accessible name as a screen reader would get it: the last listener's answer.</summary>
        public virtual string getName(int childID)
        {
            var e = new AccessibleEvent(this) { childID = childID };
            foreach (var l in listeners.ToArray()) l.getName(e);
            return e.result;
        }

        public virtual int getRole(int childID)
        {
            var e = new AccessibleControlEvent(this) { childID = childID };
            foreach (var l in controlListeners.ToArray()) l.getRole(e);
            return e.detail;
        }

        public virtual void selectionChanged() { }
        public virtual void setFocus(int childID) { }
        public virtual void textChanged(int type, int startIndex, int length) { }
        public virtual void textSelectionChanged() { }
        public virtual void textCaretMoved(int index) { }
        public virtual void sendEvent(int @event, object eventData) { }
        public virtual void dispose() { }
    }
}
