/*
 * Gets and sets a Control's selection, passed as an SWT Point.
 */
namespace com.daltedor.common.jface.fieldassist
{
    using global::System;

    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.swt.widgets;

    public interface IControlContentAdapter2
    {
        
        void setSelection(Control c, Point p);
        
        Point getSelection(Control c);
    }
}
