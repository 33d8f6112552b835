// Stand-in for org.eclipse.jface.action.Action (JFace): an IAction whose properties are kept in fields and announced to listeners when they change
using org.eclipse.jface.resource;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public abstract class Action : AbstractAction
    {
        private string id, actionDefinitionId, text, toolTipText, description;
        private ImageDescriptor image, hoverImage, disabledImage;
        private int accelerator;
        private bool enabled = true;
        private bool @checked;
        private int style = IAction.AS_UNSPECIFIED;
        private IMenuCreator menuCreator;
        private HelpListener helpListener;

        protected Action() { }

        protected Action(string text) { setText(text); }

        protected Action(string text, ImageDescriptor image) : this(text) { setImageDescriptor(image); }

        protected Action(string text, int style)
        {
            setText(text);
            this.style = style;
            if (style == IAction.AS_CHECK_BOX || style == IAction.AS_RADIO_BUTTON) @checked = false;
        }

                    
        public override int getAccelerator() => accelerator;
        public override void setAccelerator(int keycode) { accelerator = keycode; }

        public override string getActionDefinitionId() => actionDefinitionId;
        public override void setActionDefinitionId(string id) { actionDefinitionId = id; }

        public override string getDescription() => description ?? getToolTipText();
        public override void setDescription(string text) => change(ref description, text, IAction.DESCRIPTION);

        public override ImageDescriptor getDisabledImageDescriptor() => disabledImage;
        public override void setDisabledImageDescriptor(ImageDescriptor newImage) => change(ref disabledImage, newImage, IAction.IMAGE);

        public override HelpListener getHelpListener() => helpListener;
        public override void setHelpListener(HelpListener listener) { helpListener = listener; }

        public override ImageDescriptor getHoverImageDescriptor() => hoverImage;
        public override void setHoverImageDescriptor(ImageDescriptor newImage) => change(ref hoverImage, newImage, IAction.IMAGE);

        public override string getId() => id;
        public override void setId(string id) { this.id = id; }

        public override ImageDescriptor getImageDescriptor() => image;
        public override void setImageDescriptor(ImageDescriptor newImage) => change(ref image, newImage, IAction.IMAGE);

        public override IMenuCreator getMenuCreator() => menuCreator;

        /// <summary>Giving an action a menu creator makes it a drop-down action.</summary>
        public override void setMenuCreator(IMenuCreator creator)
        {
            if (style == IAction.AS_UNSPECIFIED) style = IAction.AS_DROP_DOWN_MENU;
            if (style == IAction.AS_DROP_DOWN_MENU && creator != menuCreator)
            {
                menuCreator?.dispose();
                menuCreator = creator;
            }
        }

        public override int getStyle() => style == IAction.AS_UNSPECIFIED ? IAction.AS_PUSH_BUTTON : style;

        public override string getText() => text;

        /// <summary>Sets the text; an accelerator after a tab or '@' ("Save\tCtrl+S") is read as the accelerator.</summary>
        public override void setText(string text)
        {
            string old = this.text;
            int sep = text == null ? -1 : text.LastIndexOf('\t');
            if (sep == -1 && text != null) sep = text.LastIndexOf('@');
            if (sep != -1)
            {
                int acc = LegacyActionTools.convertAccelerator(text.Substring(sep + 1));
                if (acc > 0) setAccelerator(acc);
            }
            this.text = text;
            if (!Equals(old, text)) firePropertyChange(IAction.TEXT, old, text);
        }

        public override string getToolTipText() => toolTipText;
        public override void setToolTipText(string toolTipText) => change(ref this.toolTipText, toolTipText, IAction.TOOL_TIP_TEXT);

        public override bool isChecked() => @checked;

        public override void setChecked(bool @checked)
        {
            if (this.@checked == @checked) return;
            this.@checked = @checked;
            if (style == IAction.AS_UNSPECIFIED) style = IAction.AS_CHECK_BOX;
            firePropertyChange(IAction.CHECKED, java.lang.Boolean.valueOf(!@checked), java.lang.Boolean.valueOf(@checked));
        }

        public override bool isEnabled() => enabled;

        public override void setEnabled(bool enabled)
        {
            if (this.enabled == enabled) return;
            this.enabled = enabled;
            firePropertyChange(IAction.ENABLED, java.lang.Boolean.valueOf(!enabled), java.lang.Boolean.valueOf(enabled));
        }

        public override bool isHandled() => true;

        public override void run() { }

        public override void runWithEvent(Event @event) => run();

        private void change<T>(ref T field, T value, string property) where T : class
        {
            T old = field;
            field = value;
            if (!Equals(old, value)) firePropertyChange(property, old, value);
        }
    }
}
