/*
 * Declares the people-selection panel. It exposes its SWT control, reports a view height for an
 * int argument, gets and sets a view status, takes people from a selection event and returns them
 * as an object array, and accepts property-change and bizcard listeners.
 */
using System;
using org.eclipse.swt.widgets;
using org.eclipse.swt.graphics;
using java.beans;
using com.daltedor.sharepoint.sidebar.events.bizcard;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IPeopleSelectionUI
    {
        /// <summary>
        /// The status values 1, 2 and 4 are distinct bits, the same numbers
        /// IntegratedExpandableComponent uses, though there the value 2 is named expanded rather
        /// than summary.
        /// </summary>
        public const int VIEWSTATUS_MINIMIZED = 1;
        public const int VIEWSTATUS_SUMMARY = 2;
        public const int VIEWSTATUS_FULL = 4;
        [global::IKVM.Attributes.HideFromJavaAttribute]
        public static class __Fields
        {
            public const int VIEWSTATUS_MINIMIZED = 1;
            public const int VIEWSTATUS_SUMMARY = 2;
            public const int VIEWSTATUS_FULL = 4;
        }
        Control getControl();
        int getViewHeight(int arg0);
        void setNoneTransparentBackground(Color arg0);
        int getViewStatus();
        void setViewStatus(int arg0);
        void setPeople(IPeopleSelectionEvent arg0);
        Object[] getPeople();
        void addPropertyChangeListener(PropertyChangeListener arg0);
        void removePropertyChangeListener(PropertyChangeListener arg0);
        void addListener(IBizcardListener arg0);
    }
}
