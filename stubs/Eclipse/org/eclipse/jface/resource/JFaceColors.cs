// Stand-in for org.eclipse.jface.resource.JFaceColors (JFace): colours JFace picks for banners, errors and links
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.resource
{
    public class JFaceColors : java.lang.Object
    {
        public static Color getBannerBackground(Display display) => display.getSystemColor(SWT.COLOR_LIST_BACKGROUND);

        public static Color getErrorText(Display display) => display.getSystemColor(SWT.COLOR_RED);
    }
}
