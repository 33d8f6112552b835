/*
 * Gives PeopleView an abstract base that is hidden from Java and from editor browsing, and it
 * passes the toolbar and parent composite unchanged to the PeopleView constructor.
 */
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.sidebar.peopletab.views;
using org.eclipse.swt.widgets;

namespace __WorkaroundBaseClass__.com.daltedor.sharepoint.sidebar.peopletab.views {
    [EditorBrowsable(EditorBrowsableState.Never)]
    [HideFromJava]
    public abstract class BizcardView : PeopleView {
        [HideFromJava]
        internal BizcardView(PeopleToolBar pToolBar, Composite pParent)
            : base(pToolBar, pParent) {
        }

        [HideFromJava]
        protected internal override void createResultsControl() {
            // Any call that reaches this base version throws, so a subclass must override it.
            throw new java.lang.AbstractMethodError();
        }
    }
}
