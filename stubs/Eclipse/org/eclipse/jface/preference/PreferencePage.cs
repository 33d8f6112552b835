// Stand-in for org.eclipse.jface.preference.PreferencePage (JFace): a preference page: contents made by the subclass over a preference store, with Restore Defaults and Apply buttons
using org.eclipse.swt;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.preference
{
    public abstract class PreferencePage : DialogPage, IPreferencePage
    {
        private IPreferenceStore preferenceStore;
        private bool isValidFlag = true;
        private bool createDefaultAndApplyButton = true;
        private IPreferencePageContainer container;
        private Control body;
        private Point size;

        protected PreferencePage() : this("") { }

        protected PreferencePage(string title) : base(title) { }

        protected internal abstract Control createContents(Composite parent);

        public override void createControl(Composite parent)
        {
            Composite content = new Composite(parent, SWT.NONE);
            setControl(content);
            GridLayout layout = new GridLayout();
            layout.marginWidth = 0;
            layout.marginHeight = 0;
            content.setLayout(layout);
            initializeDialogUnits(content);
            body = createContents(content);
            if (body != null) body.setLayoutData(new GridData(GridData.FILL_BOTH));
            if (createDefaultAndApplyButton)
            {
                Composite buttonBar = new Composite(content, SWT.NONE);
                GridLayout barLayout = new GridLayout(2, true);
                barLayout.marginWidth = 0;
                buttonBar.setLayout(barLayout);
                buttonBar.setLayoutData(new GridData(GridData.HORIZONTAL_ALIGN_END));
                Button defaults = new Button(buttonBar, SWT.PUSH);
                defaults.setText("Restore &Defaults");
                setButtonLayoutData(defaults);
                defaults.addSelectionListener(new Pressed(this, false));
                Button apply = new Button(buttonBar, SWT.PUSH);
                apply.setText("&Apply");
                setButtonLayoutData(apply);
                apply.addSelectionListener(new Pressed(this, true));
            }
        }

        private sealed class Pressed : SelectionAdapter
        {
            private readonly PreferencePage owner;
            private readonly bool apply;
            internal Pressed(PreferencePage owner, bool apply) { this.owner = owner; this.apply = apply; }
            public override void widgetSelected(SelectionEvent e)
            {
                if (apply) owner.performApply();
                else owner.performDefaults();
            }
        }

        public virtual Point computeSize()
        {
            if (size != null) return size;
            Control control = getControl();
            return control == null ? new Point(0, 0) : control.computeSize(SWT.DEFAULT, SWT.DEFAULT, true);
        }

        public virtual void setSize(Point uiSize)
        {
            size = uiSize;
            getControl()?.setSize(uiSize);
        }

        public virtual bool isValid() => isValidFlag;

        public virtual bool okToLeave() => isValid();

        public virtual bool performCancel() => true;

        public virtual bool performOk() => true;

        protected internal virtual void performDefaults() { }

        protected internal virtual void performApply() => performOk();

        public virtual void setContainer(IPreferencePageContainer container) { this.container = container; }

        protected internal virtual void noDefaultAndApplyButton() { createDefaultAndApplyButton = false; }

        public virtual void setPreferenceStore(IPreferenceStore store) { preferenceStore = store; }

        public override void setTitle(string title)
        {
            base.setTitle(title);
            container?.updateTitle();
        }
    }
}
