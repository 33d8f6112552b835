// Stand-in for org.eclipse.swt.tools.internal.Sleak (the SWT tools' leak viewer: a window that counts, by kind, the
// graphics resources a tracking display still holds; Snap counts them again).
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.tools.@internal
{
    public class Sleak : java.lang.Object
    {
        private Display display;
        private List list;
        private Label total;

        public virtual void open()
        {
            display = Display.getCurrent();
            var shell = new Shell(display);
            shell.setText("S-Leak");
            shell.setLayout(new GridLayout(2, false));
            list = new List(shell, SWT.BORDER | SWT.V_SCROLL);
            list.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1));
            var snap = new Button(shell, SWT.PUSH);
            snap.setText("Snap");
            snap.addListener(SWT.Selection, new SnapListener(this));
            total = new Label(shell, SWT.NONE);
            total.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            refresh();
            shell.open();
        }

        private void refresh()
        {
            object[] objects = display.getDeviceData().objects ?? new object[0];
            var counts = new System.Collections.Generic.SortedDictionary<string, int>();
            foreach (object o in objects)
            {
                string kind = o.GetType().Name;
                counts.TryGetValue(kind, out int n);
                counts[kind] = n + 1;
            }
            var items = new System.Collections.Generic.List<string>();
            foreach (var entry in counts) items.Add(entry.Key + ": " + entry.Value);
            list.setItems(items.ToArray());
            total.setText(objects.Length + " objects");
        }

        private sealed class SnapListener : java.lang.Object, Listener
        {
            private readonly Sleak sleak;
            internal SnapListener(Sleak sleak) { this.sleak = sleak; }
            public void handleEvent(Event @event) => sleak.refresh();
        }
    }
}
