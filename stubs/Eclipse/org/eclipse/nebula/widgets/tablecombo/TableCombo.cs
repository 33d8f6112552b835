// Stand-in for org.eclipse.nebula.widgets.tablecombo.TableCombo (Nebula widgets): a combo whose drop-down list is a table of rows
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.tablecombo
{
    public class TableCombo : Composite
    {
        private readonly Text text;
        private readonly Button arrow;
        private readonly Shell popup;
        private readonly Table table;
        private bool dropDownForArrowKeys;
        private bool showColorWithinSelection = true;

        public TableCombo(Composite parent, int style) : base(parent, style & ~(SWT.READ_ONLY | SWT.FLAT))
        {
            var layout = new GridLayout(2, false);
            layout.marginWidth = 0;
            layout.marginHeight = 0;
            layout.horizontalSpacing = 0;
            setLayout(layout);
            text = new Text(this, SWT.SINGLE | (style & SWT.READ_ONLY));
            text.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            arrow = new Button(this, SWT.ARROW | SWT.DOWN);
            popup = new Shell(getShell(), SWT.NO_TRIM | SWT.ON_TOP);
            popup.setLayout(new FillLayout());
            table = new Table(popup, SWT.SINGLE | SWT.FULL_SELECTION);
            var events = new Events(this);
            arrow.addListener(SWT.Selection, events);
            table.addListener(SWT.Selection, events);
            text.addListener(SWT.KeyDown, events);
        }

        private sealed class Events : java.lang.Object, Listener
        {
            private readonly TableCombo owner;
            internal Events(TableCombo owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                if (e.widget == owner.arrow) owner.dropDown(!owner.isDropped());
                else if (e.widget == owner.table) owner.tableSelected(e);
                else if (e.type == SWT.KeyDown && owner.dropDownForArrowKeys && (e.keyCode == SWT.ARROW_DOWN || e.keyCode == SWT.ARROW_UP)) owner.dropDown(true);
            }
        }

        /// <summary>A row picked in the list becomes the selection: its text is shown, the list closes and listeners hear of it.</summary>
        private void tableSelected(Event e)
        {
            int index = table.getSelectionIndex();
            if (index < 0) return;
            text.setText(table.getItem(index).getText());
            dropDown(false);
            var selection = new Event();
            selection.time = e.time;
            selection.stateMask = e.stateMask;
            notifyListeners(SWT.Selection, selection);
        }

        protected internal virtual void dropDown(bool drop)
        {
            if (drop == isDropped()) return;
            if (drop)
            {
                Rectangle bounds = getBounds();
                Point location = getParent().toDisplay(bounds.x, bounds.y + bounds.height);
                int height = global::System.Math.Min(table.getItemCount(), 10) * table.getItemHeight() + 2;
                popup.setBounds(location.x, location.y, bounds.width, height);
                popup.setVisible(true);
                table.setFocus();
            }
            else popup.setVisible(false);
        }

        public virtual bool isDropped() => !popup.isDisposed() && popup.getVisible();

        public virtual Table getTable() => table;

        public virtual Text getTextControl() => text;

        public virtual string getText() => text.getText();

        public virtual void setText(string @string) => text.setText(@string);

        public virtual int getItemCount() => table.getItemCount();

        public virtual int getSelectionIndex() => table.getSelectionIndex();

        public virtual void select(int index)
        {
            if (index < 0 || index >= table.getItemCount()) return;
            table.setSelection(index);
            text.setText(table.getItem(index).getText());
        }

        public virtual void setEditable(bool editable) => text.setEditable(editable);

        public virtual void setDropDownForArrowKeys(bool dropDownForArrowKeys) { this.dropDownForArrowKeys = dropDownForArrowKeys; }

        public virtual void setShowColorWithinSelection(bool showColorWithinSelection) { this.showColorWithinSelection = showColorWithinSelection; }

        public override bool isFocusControl() => text.isFocusControl() || table.isFocusControl() || base.isFocusControl();

        public virtual void addSelectionListener(SelectionListener listener)
        {
            var typed = new TypedListener(listener);
            addListener(SWT.Selection, typed);
            addListener(SWT.DefaultSelection, typed);
        }

        public override void dispose()
        {
            if (!popup.isDisposed()) popup.dispose();
            base.dispose();
        }
    }
}
