/*
 * Marked obsolete; creates a Control inside a Composite, given an int argument.
 */
namespace com.daltedor.common.jface.fieldassist
{
    using global::System;

    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.swt.widgets;

    [Obsolete]
    public interface IControlCreator
    {
        
        Control createControl(Composite c, int i);
    }
}
