// Stand-in for org.eclipse.help.IContextProvider (the Eclipse workbench): gives the help context for a target

namespace org.eclipse.help
{
    public interface IContextProvider
    {
        IContext getContext(object target);
        int getContextChangeMask();
        string getSearchExpression(object target);
    }
}
