// Stand-in for org.eclipse.swt.widgets.CoolBar (rows of CoolItems holding toolbars).
using System.Collections.Generic;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class CoolBar : Composite
    {
        internal readonly List<CoolItem> items = new List<CoolItem>();
        private bool locked;

        public CoolBar(Composite parent, int style) : base(parent, style) { }

        public virtual CoolItem getItem(int index)
        {
            checkWidget();
            if (index < 0 || index >= items.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            return items[index];
        }

        public virtual int getItemCount() { checkWidget(); return items.Count; }
        public virtual CoolItem[] getItems() { checkWidget(); return items.ToArray(); }
        public virtual int indexOf(CoolItem item) { checkWidget(); return items.IndexOf(item); }
        public virtual bool getLocked() { checkWidget(); return locked; }
        public virtual void setLocked(bool locked) { checkWidget(); this.locked = locked; }

        public virtual int[] getItemOrder()
        {
            checkWidget();
            var r = new int[items.Count];
            for (int i = 0; i < r.Length; i++) r[i] = i;
            return r;
        }

        public virtual Point[] getItemSizes() { checkWidget(); return items.ConvertAll(i => i.getSize()).ToArray(); }
        public virtual int[] getWrapIndices() { checkWidget(); return new int[0]; }
        public virtual void setWrapIndices(int[] indices) { checkWidget(); }

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
            base.releaseChildren();
        }
    }
}
