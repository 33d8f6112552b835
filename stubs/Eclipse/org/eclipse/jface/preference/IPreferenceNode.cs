// Stand-in for org.eclipse.jface.preference.IPreferenceNode (JFace): a node of the preference page tree: an id, a label and the page it makes
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.preference
{
    public interface IPreferenceNode
    {
        void add(IPreferenceNode node);
        void createPage();
        void disposeResources();
        IPreferenceNode findSubNode(string id);
        string getId();
        string getLabelText();
        IPreferencePage getPage();
        IPreferenceNode[] getSubNodes();
        IPreferenceNode remove(string id);
        bool remove(IPreferenceNode node);
    }
}
