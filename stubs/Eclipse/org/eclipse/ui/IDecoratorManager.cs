// Stand-in for org.eclipse.ui.IDecoratorManager (the Eclipse workbench): the workbench's label decorators
using org.eclipse.jface.viewers;

namespace org.eclipse.ui
{
    public interface IDecoratorManager
    {
        ILabelDecorator getLabelDecorator();
    }
}
