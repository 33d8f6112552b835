// Stand-in for org.eclipse.jface.viewers.ICellEditorValidator (JFace): checks a value typed into a cell editor

namespace org.eclipse.jface.viewers
{
    public interface ICellEditorValidator
    {
        /// <summary>An error message for the value, or null when it is valid.</summary>
        string isValid(object value);
    }
}
