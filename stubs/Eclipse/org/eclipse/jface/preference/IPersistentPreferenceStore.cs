// Stand-in for org.eclipse.jface.preference.IPersistentPreferenceStore (JFace): a preference store that can be saved

namespace org.eclipse.jface.preference
{
    public interface IPersistentPreferenceStore : IPreferenceStore
    {
        void save();
    }
}
