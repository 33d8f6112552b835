// Stand-in for org.eclipse.jface.viewers.ColumnViewer (JFace): a structured viewer whose control has columns

namespace org.eclipse.jface.viewers
{
    public abstract class ColumnViewer : StructuredViewer
    {
        protected ColumnViewer() { }

        public override void setLabelProvider(IBaseLabelProvider labelProvider)
        {
            if (!(labelProvider is ITableLabelProvider || labelProvider is ILabelProvider || labelProvider is CellLabelProvider))
                throw new java.lang.IllegalArgumentException("Label provider must be an ITableLabelProvider, ILabelProvider or CellLabelProvider");
            base.setLabelProvider(labelProvider);
        }
    }
}
