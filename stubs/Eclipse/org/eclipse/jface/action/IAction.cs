// Stand-in for org.eclipse.jface.action.IAction (JFace): a user command with its text, image, state and the code it runs
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.action
{
    public interface IAction
    {
        public const int AS_UNSPECIFIED = 0;
        public const int AS_PUSH_BUTTON = 1;
        public const int AS_CHECK_BOX = 2;
        public const int AS_DROP_DOWN_MENU = 4;
        public const int AS_RADIO_BUTTON = 8;
        public const string TEXT = "text";
        public const string ENABLED = "enabled";
        public const string IMAGE = "image";
        public const string TOOL_TIP_TEXT = "toolTipText";
        public const string DESCRIPTION = "description";
        public const string CHECKED = "checked";

        void addPropertyChangeListener(IPropertyChangeListener listener);
        void removePropertyChangeListener(IPropertyChangeListener listener);
        int getAccelerator();
        void setAccelerator(int keycode);
        string getActionDefinitionId();
        void setActionDefinitionId(string id);
        string getDescription();
        void setDescription(string text);
        ImageDescriptor getDisabledImageDescriptor();
        void setDisabledImageDescriptor(ImageDescriptor image);
        HelpListener getHelpListener();
        void setHelpListener(HelpListener listener);
        ImageDescriptor getHoverImageDescriptor();
        void setHoverImageDescriptor(ImageDescriptor image);
        string getId();
        void setId(string id);
        ImageDescriptor getImageDescriptor();
        void setImageDescriptor(ImageDescriptor image);
        IMenuCreator getMenuCreator();
        void setMenuCreator(IMenuCreator creator);
        int getStyle();
        string getText();
        void setText(string text);
        string getToolTipText();
        void setToolTipText(string text);
        bool isChecked();
        void setChecked(bool @checked);
        bool isEnabled();
        void setEnabled(bool enabled);
        bool isHandled();
        void run();
        void runWithEvent(Event @event);
    }
}
