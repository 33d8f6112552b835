/*
 * Declares an expandable panel embedded in the sidebar. It offers an SWT control with an int
 * state, a view height for an int argument, a selection context, property-change listeners and a
 * refresh-if-needed hook.
 */
using org.eclipse.swt.widgets;
using org.eclipse.jface.viewers;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IntegratedExpandableComponent {
        /// <summary>
        /// The state values 1, 2 and 4 are distinct bits and match IPeopleSelectionUI's view
        /// statuses; the mirror class repeats them and has to stay equal.
        /// </summary>
        public const int VIEWSTATUS_MINIMIZED = 1;
        public const int VIEWSTATUS_EXPANDED = 2;
        public const int VIEWSTATUS_FULL = 4;
        [global::IKVM.Attributes.HideFromJavaAttribute]
        public static class __Fields
        {
            public const int VIEWSTATUS_MINIMIZED = 1;
            public const int VIEWSTATUS_EXPANDED = 2;
            public const int VIEWSTATUS_FULL = 4;
        }
        int getState();
        int getViewHeight(int arg0);
        org.eclipse.swt.widgets.Control getControl();
        void firePropertyChanged(java.beans.PropertyChangeEvent arg0);
        void addPropertyChangeListener(java.beans.PropertyChangeListener arg0);
        void setState(int arg0);
        void setContext(org.eclipse.jface.viewers.ISelection arg0);
        void refreshIfNeeded();
    }
}
