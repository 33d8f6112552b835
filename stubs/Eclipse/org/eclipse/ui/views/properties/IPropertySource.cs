// Stand-in for org.eclipse.ui.views.properties.IPropertySource (the Eclipse workbench): an object whose properties can be shown and edited

namespace org.eclipse.ui.views.properties
{
    public interface IPropertySource
    {
        object getEditableValue();
        IPropertyDescriptor[] getPropertyDescriptors();
        object getPropertyValue(object id);
        bool isPropertySet(object id);
        void resetPropertyValue(object id);
        void setPropertyValue(object id, object value);
    }
}
