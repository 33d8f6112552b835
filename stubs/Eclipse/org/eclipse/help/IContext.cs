// Stand-in for org.eclipse.help.IContext (the Eclipse workbench): a help context: the text and topics for a part of the UI

namespace org.eclipse.help
{
    public interface IContext
    {
    }
}
