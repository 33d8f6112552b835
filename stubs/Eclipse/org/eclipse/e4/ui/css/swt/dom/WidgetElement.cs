// Stand-in for org.eclipse.e4.ui.css.swt.dom.WidgetElement (the Eclipse workbench): the CSS view of an SWT widget: its CSS id and class
using org.eclipse.swt.widgets;

namespace org.eclipse.e4.ui.css.swt.dom
{
    public class WidgetElement : java.lang.Object
    {
        public const string CSS_ID_KEY = "org.eclipse.e4.ui.css.id";

        public static void setID(Widget widget, string id) => widget.setData(CSS_ID_KEY, id);
    }
}
