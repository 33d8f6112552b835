// Stand-in for org.eclipse.jface.viewers.ICellEditorListener (JFace): told when a cell editor's value is applied, cancelled or changed

namespace org.eclipse.jface.viewers
{
    public interface ICellEditorListener
    {
        void applyEditorValue();
        void cancelEditor();
        void editorValueChanged(bool oldValidState, bool newValidState);
    }
}
