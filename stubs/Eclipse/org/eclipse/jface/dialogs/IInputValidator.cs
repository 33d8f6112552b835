// Stand-in for org.eclipse.jface.dialogs.IInputValidator (JFace): checks the text typed into an InputDialog

namespace org.eclipse.jface.dialogs
{
    public interface IInputValidator
    {
        /// <summary>An error message for the text, or null when it is valid.</summary>
        string isValid(string newText);
    }
}
