// Stand-in for org.eclipse.ui.views.properties.IPropertyDescriptor (the Eclipse workbench): describes one property of a property source
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.views.properties
{
    public interface IPropertyDescriptor
    {
        CellEditor createPropertyEditor(Composite parent);
        string getCategory();
        string getDescription();
        string getDisplayName();
        object getId();
        ILabelProvider getLabelProvider();
    }
}
