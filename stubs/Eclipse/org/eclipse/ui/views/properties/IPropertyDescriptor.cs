// Stand-in for org.eclipse.ui.views.properties.IPropertyDescriptor (the Eclipse workbench): describes one property of a property source

namespace org.eclipse.ui.views.properties
{
    public interface IPropertyDescriptor
    {
    }
}
