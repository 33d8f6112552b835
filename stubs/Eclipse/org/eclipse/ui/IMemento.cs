// Stand-in for org.eclipse.ui.IMemento (the Eclipse workbench): a tree of typed nodes with string attributes, for saving UI state

namespace org.eclipse.ui
{
    public interface IMemento
    {
        IMemento createChild(string type);
        IMemento[] getChildren(string type);
        string getString(string key);
        void putString(string key, string value);
    }
}
