/*
 * Reads and edits text in a generic SWT Control: sets or inserts contents with a position, moves
 * or reads the cursor, reads the contents and gets the insertion bounds.
 */
namespace com.daltedor.common.jface.fieldassist
{
    using global::System;

    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.swt.widgets;

    public interface IControlContentAdapter
    {
        
        void setControlContents(Control c, string str, int i);
        
        void setCursorPosition(Control c, int i);
        
        void insertControlContents(Control c, string str, int i);
        
        int getCursorPosition(Control c);
        
        string getControlContents(Control c);
        
        Rectangle getInsertionBounds(Control c);
    }
}
