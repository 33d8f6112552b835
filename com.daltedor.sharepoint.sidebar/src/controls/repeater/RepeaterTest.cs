/*
 * Builds a standalone SWT window to exercise the repeater control: a filter text box, a
 * dropdown-type repeater over ten test items, and Add and Remove buttons. Each key release in the
 * text box refreshes the repeater, and its filter reads the box's current text on every call. Add
 * and Remove both change the same DefaultRepeaterModel; Remove acts on whatever item the repeater
 * reports as selected. Each helper class gets the widgets or model it needs through its
 * constructor, so main creates the text box, repeater and model before wiring the listeners. The
 * window runs until it is closed, and then the display is disposed.
 */
using com.daltedor.sharepoint.sidebar.controls.repeater;

using ikvm.runtime;

using java.beans;
using java.util;

using org.eclipse.jface.layout;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.dnd;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.forms;

namespace com.daltedor.sharepoint.sidebar.controls.repeater {

public class RepeaterTest
{
    public static void main(string[] args)
    {
        // The display must exist before any widget is created, and it is disposed only after the
        // event loop ends.
        Display display = new Display();
        Shell shell = new Shell(display);
        shell.setLayout(new GridLayout());
        var filterText = new Text(shell, SWT.NONE);
        // This uses the nested Repeater subclass below, with the Dropdown control type.
        var repeater = new Repeater(shell, new RepeaterItemTemplateAnonymousInnerClassHelper(), Repeater.RepeaterControlType.Dropdown);
        repeater.addFilter(new RepeaterFilterAdapterAnonymousInnerClassHelper(filterText));
        filterText.addKeyListener(new KeyListenerAnonymousInnerClassHelper(repeater));
        ArrayList items = new ArrayList();
        // The loop makes ten items, text0 through text9, so the filter text 7 matches only text7.
        for (int i = 0; i < 10; i++)
        {
            items.add(new TestRepeaterItem("text" + i));
        }
        var model = new DefaultRepeaterModel(items);
        repeater.setModel(model);
        var gd1 = new GridData(SWT.FILL, SWT.FILL, true, true);
        // A fixed 900-pixel height hint, which shell.pack takes into account when sizing the
        // window.
        gd1.heightHint = 900;
        repeater.setLayoutData(gd1);

        var button = new Button(shell, SWT.NONE);
        button.setText("Add");
        button.addSelectionListener(new SelectionListenerAnonymousInnerClassHelper(model));
        var removeButton = new Button(shell, SWT.NONE);
        removeButton.setText("Remove");
        removeButton.addSelectionListener(new SelectionListenerAnonymousInnerClassHelper2(model, repeater));
        shell.pack();
        shell.open();
        // Standard SWT loop: readAndDispatch returns false when no event is waiting, and sleep
        // then blocks until one arrives.
        while (!shell.isDisposed())
        {
            if (!display.readAndDispatch())
            {
                display.sleep();
            }
        }
        display.dispose();
    }

    internal class RepeaterItemTemplateAnonymousInnerClassHelper : RepeaterItemTemplate<TestRepeaterItem>
    {
        public RepeaterItemTemplateAnonymousInnerClassHelper()
        {
        }


        /// <summary>
        /// Stacks two labels, both showing the item's text, in a one-column grid, and returns the
        /// composite as the control for that item.
        /// </summary>
        public Composite createControl(Composite parent, TestRepeaterItem item)
        {
            Composite composite = new Composite(parent, SWT.NONE);
            composite.setLayout(new GridLayout());
            var child = new Label(composite, SWT.NONE);
            child.setText(item.getText());
            var child2 = new Label(composite, SWT.NONE);
            child2.setText(item.getText());
            return composite;
        }
    }

    /// <summary>
    /// Fixes the generic repeater to TestRepeaterItem and overrides both creation hooks with empty
    /// bodies.
    /// </summary>
    internal class Repeater : com.daltedor.sharepoint.sidebar.controls.repeater.Repeater<TestRepeaterItem>
    {
        public Repeater(Composite parent, RepeaterItemTemplate<TestRepeaterItem> itemTemplate, RepeaterControlType controlType) : base(parent, itemTemplate, controlType)
        {
        }

        override protected internal void onControlCreated(Control ctrl, TestRepeaterItem item)
        {
        }

        override protected internal void onControlCreationFailed(System.Exception e)
        {
        }
    }

    internal class RepeaterFilterAdapterAnonymousInnerClassHelper : RepeaterFilterAdapter<TestRepeaterItem>
    {
        private Text t;

        public RepeaterFilterAdapterAnonymousInnerClassHelper(Text t)
        {
            this.t = t;
        }

        /// <summary>
        /// Does a case-sensitive ordinal substring match against the box's text at call time. An
        /// empty box matches every item, and the item "added" passes the filter text "dd" but not
        /// "Add".
        /// </summary>
        public override bool select(TestRepeaterItem item)
        {
            string text = item.getText();
            var txt = t.getText();
            if (text.Contains(txt))
            {
                return true;
            }
            return false;
        }
    }

    internal class KeyListenerAnonymousInnerClassHelper : KeyListener
    {
        private Repeater repeater;

        public KeyListenerAnonymousInnerClassHelper(Repeater repeater)
        {
            this.repeater = repeater;
        }


        /// <summary>
        /// Refreshes on key release, when the SWT text box already holds the typed character; the
        /// press handler stays empty.
        /// </summary>
        public void keyReleased(KeyEvent arg0)
        {
            repeater.refresh();
        }

        public void keyPressed(KeyEvent arg0)
        {

        }
    }

    internal class SelectionListenerAnonymousInnerClassHelper : SelectionListener
    {
        private DefaultRepeaterModel model;

        public SelectionListenerAnonymousInnerClassHelper(DefaultRepeaterModel model)
        {
            this.model = model;
        }


        /// <summary>
        /// A click and a default selection both add one item with the text "added" to the model.
        /// </summary>
        public void widgetSelected(SelectionEvent arg0)
        {
            widgetDefaultSelected(arg0);
        }

        public void widgetDefaultSelected(SelectionEvent arg0)
        {
            model.addItem(new TestRepeaterItem("added"));
        }
    }

    internal class SelectionListenerAnonymousInnerClassHelper2 : SelectionListener
    {
        private DefaultRepeaterModel model;
        private Repeater repeater;

        public SelectionListenerAnonymousInnerClassHelper2(DefaultRepeaterModel model, Repeater repeater)
        {
            this.model = model;
            this.repeater = repeater;
        }

        public void widgetSelected(SelectionEvent arg0)
        {

            widgetDefaultSelected(arg0);
        }

        /// <summary>
        /// Casts the repeater's selected item to the test item type and removes it from the model.
        /// </summary>
        public void widgetDefaultSelected(SelectionEvent arg0)
        {
            model.removeItem((TestRepeaterItem)repeater.getSelectedItem());
        }
    }

    /// <summary>
    /// Holds one text string fixed at construction, and isTopLevel reports every item as top level.
    /// </summary>
    internal class TestRepeaterItem :RepeaterItem,PropertyChangeListener
    {

        public virtual string getText()
        {
            return _text;
        }

       

        public void propertyChange(PropertyChangeEvent evt)
        {

        }

        public TestRepeaterItem(string text)
        {
            _text = text;
        }

        public bool isTopLevel()
        {
            return true;
        }

        private string _text;
    }
}

}
