// Stand-in for org.eclipse.ui.views.properties.ComboBoxLabelProvider (the Eclipse workbench): shows the value at an index of a list of strings

namespace org.eclipse.ui.views.properties
{
    public class ComboBoxLabelProvider : org.eclipse.jface.viewers.LabelProvider
    {
        private string[] values;

        public ComboBoxLabelProvider(string[] values) { this.values = values; }

        /// <summary>The value at the index the element (an Integer) gives; "" when out of range.</summary>
        public override string getText(object element)
        {
            if (element == null) return "";
            if (element is java.lang.Integer index)
            {
                int i = index.intValue();
                return values == null || i < 0 || i >= values.Length ? "" : values[i];
            }
            return "";
        }
    }
}
