// Stand-in for org.eclipse.ui.views.properties.PropertyDescriptor (the Eclipse workbench): a property's id, display name, category, label provider and validator
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.views.properties
{
    public class PropertyDescriptor : java.lang.Object, IPropertyDescriptor
    {
        private readonly object id;
        private readonly string display;
        private string category;
        private ILabelProvider labelProvider;
        private ICellEditorValidator validator;

        public PropertyDescriptor(object id, string displayName)
        {
            this.id = id;
            display = displayName;
        }

        public virtual CellEditor createPropertyEditor(Composite parent) => null;
        public virtual string getCategory() => category;
        public virtual string getDescription() => null;
        public virtual string getDisplayName() => display;
        public virtual ILabelProvider getLabelProvider() => labelProvider ?? (labelProvider = new LabelProvider());
        public virtual void setLabelProvider(ILabelProvider provider) { labelProvider = provider; }
        public virtual ICellEditorValidator getValidator() => validator;
        public virtual void setValidator(ICellEditorValidator validator) { this.validator = validator; }
    }
}
