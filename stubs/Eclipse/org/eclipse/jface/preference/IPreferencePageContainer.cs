// Stand-in for org.eclipse.jface.preference.IPreferencePageContainer (JFace): the dialog that holds preference pages

namespace org.eclipse.jface.preference
{
    public interface IPreferencePageContainer
    {
        void updateTitle();
    }
}
