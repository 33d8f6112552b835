// Stand-in for org.eclipse.jface.preference.IPreferencePage (JFace): a page of a preference dialog
using org.eclipse.jface.dialogs;
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.preference
{
    public interface IPreferencePage : IDialogPage
    {
        Point computeSize();
        bool isValid();
        bool okToLeave();
        bool performCancel();
        bool performOk();
        void setContainer(IPreferencePageContainer preferencePageContainer);
        void setSize(Point size);
    }
}
