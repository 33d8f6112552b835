// Stand-in for org.eclipse.swt.widgets.CoolBar (rows of CoolItems holding toolbars).
using System.Collections.Generic;

namespace org.eclipse.swt.widgets
{
    public class CoolBar : Composite
    {
        internal readonly List<CoolItem> items = new List<CoolItem>();
        private bool locked;

        public CoolBar(Composite parent, int style) : base(parent, style) { }

        public virtual void setLocked(bool locked) { checkWidget(); this.locked = locked; }

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
            base.releaseChildren();
        }
    }
}
