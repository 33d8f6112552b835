// Stand-in for org.eclipse.jface.action.ActionContributionItem (JFace): shows an action as a menu item or tool item and keeps the widget in step with the action
using org.eclipse.swt;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public class ActionContributionItem : ContributionItem
    {
        private readonly IAction action;
        private Widget widget;
        private Image image;
        private readonly Listener widgetListener;
        private readonly IPropertyChangeListener actionListener;

        public ActionContributionItem(IAction action) : base(action.getId())
        {
            this.action = action;
            widgetListener = new WidgetListener(this);
            actionListener = new ActionListener(this);
        }

        public virtual IAction getAction() => action;

        private sealed class WidgetListener : java.lang.Object, Listener
        {
            private readonly ActionContributionItem owner;
            internal WidgetListener(ActionContributionItem owner) { this.owner = owner; }
            public void handleEvent(Event e)
            {
                if (e.type == SWT.Dispose) owner.widgetDisposed(e.widget);
                else if (e.type == SWT.Selection) owner.selected(e);
            }
        }

        private sealed class ActionListener : java.lang.Object, IPropertyChangeListener
        {
            private readonly ActionContributionItem owner;
            internal ActionListener(ActionContributionItem owner) { this.owner = owner; }
            public void propertyChange(PropertyChangeEvent e) => owner.update(e.getProperty());
        }

        private void widgetDisposed(Widget w)
        {
            if (w != widget) return;
            action.removePropertyChangeListener(actionListener);
            widget = null;
            disposeImage();
        }

        private void selected(Event e)
        {
            if (!action.isEnabled()) return;
            int style = action.getStyle();
            if (style == IAction.AS_CHECK_BOX || style == IAction.AS_RADIO_BUTTON)
            {
                bool selection = widget is MenuItem mi ? mi.getSelection() : widget is ToolItem ti && ti.getSelection();
                if (style == IAction.AS_CHECK_BOX || selection) action.setChecked(selection);
            }
            if (style == IAction.AS_DROP_DOWN_MENU && e.detail == SWT.ARROW && widget is ToolItem item)
            {
                Menu menu = action.getMenuCreator()?.getMenu(item.getParent());
                if (menu != null)
                {
                    Rectangle b = item.getBounds();
                    menu.setLocation(item.getParent().toDisplay(b.x, b.y + b.height));
                    menu.setVisible(true);
                }
                return;
            }
            action.runWithEvent(e);
        }

        /// <summary>Adds a menu item for the action: check, radio, cascade (drop-down actions) or push.</summary>
        public override void fill(Menu parent, int index)
        {
            if (widget != null || parent == null) return;
            int style = action.getStyle();
            int flags = style == IAction.AS_CHECK_BOX ? SWT.CHECK : style == IAction.AS_RADIO_BUTTON ? SWT.RADIO
                : style == IAction.AS_DROP_DOWN_MENU ? SWT.CASCADE : SWT.PUSH;
            MenuItem mi = index >= 0 ? new MenuItem(parent, flags, index) : new MenuItem(parent, flags);
            widget = mi;
            mi.setData(this);
            mi.addListener(SWT.Dispose, widgetListener);
            mi.addListener(SWT.Selection, widgetListener);
            if (style == IAction.AS_DROP_DOWN_MENU && action.getMenuCreator() != null)
                mi.setMenu(action.getMenuCreator().getMenu(parent));
            action.addPropertyChangeListener(actionListener);
            update(null);
        }

        /// <summary>Adds a tool item for the action.</summary>
        public override void fill(ToolBar parent, int index)
        {
            if (widget != null || parent == null) return;
            int style = action.getStyle();
            int flags = style == IAction.AS_CHECK_BOX ? SWT.CHECK : style == IAction.AS_RADIO_BUTTON ? SWT.RADIO
                : style == IAction.AS_DROP_DOWN_MENU ? SWT.DROP_DOWN : SWT.PUSH;
            ToolItem ti = index >= 0 ? new ToolItem(parent, flags, index) : new ToolItem(parent, flags);
            widget = ti;
            ti.setData(this);
            ti.addListener(SWT.Dispose, widgetListener);
            ti.addListener(SWT.Selection, widgetListener);
            action.addPropertyChangeListener(actionListener);
            update(null);
        }

        public override bool isEnabled() => action.isEnabled();

        public override void update() => update(null);

        /// <summary>Copies the action's state (null: all of it) onto the widget.</summary>
        public override void update(string propertyName)
        {
            if (widget == null || widget.isDisposed()) return;
            bool all = propertyName == null;
            string text = action.getText();
            if (widget is MenuItem mi)
            {
                if (all || propertyName == IAction.TEXT)
                {
                    if (action.getAccelerator() != 0 && text != null && text.IndexOf('\t') < 0) mi.setAccelerator(action.getAccelerator());
                    mi.setText(text ?? "");
                }
                if (all || propertyName == IAction.IMAGE) mi.setImage(makeImage(action.getImageDescriptor(), mi.getDisplay()));
                if (all || propertyName == IAction.ENABLED) mi.setEnabled(action.isEnabled());
                if (all || propertyName == IAction.CHECKED) mi.setSelection(action.isChecked());
                if (all || propertyName == IAction.TOOL_TIP_TEXT) mi.setToolTipText(action.getToolTipText());
            }
            else if (widget is ToolItem ti)
            {
                bool hasImage = action.getImageDescriptor() != null;
                if (all || propertyName == IAction.IMAGE) ti.setImage(makeImage(action.getImageDescriptor(), ti.getDisplay()));
                if (all || propertyName == IAction.TEXT) ti.setText(!hasImage ? removeMnemonics(text) : "");
                if (all || propertyName == IAction.TOOL_TIP_TEXT || propertyName == IAction.TEXT)
                    ti.setToolTipText(action.getToolTipText() ?? removeMnemonics(text));
                if (all || propertyName == IAction.ENABLED) ti.setEnabled(action.isEnabled());
                if (all || propertyName == IAction.CHECKED) ti.setSelection(action.isChecked());
            }
        }

        private static string removeMnemonics(string text) => text?.Replace("&", "");

        private Image makeImage(ImageDescriptor descriptor, Display display)
        {
            disposeImage();
            if (descriptor == null) return null;
            image = descriptor.createImage(false, display);
            return image;
        }

        private void disposeImage()
        {
            image?.dispose();
            image = null;
        }

        public override void dispose()
        {
            if (widget != null && !widget.isDisposed()) widget.dispose();
            action.removePropertyChangeListener(actionListener);
            widget = null;
            disposeImage();
        }
    }
}
