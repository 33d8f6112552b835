// Stand-in for org.eclipse.jface.viewers.DelegatingStyledCellLabelProvider (JFace): a column label provider taking text (as a styled string) and image from an IStyledLabelProvider
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public class DelegatingStyledCellLabelProvider : ColumnLabelProvider
    {
        /// <summary>Gives an element's text as a styled string.</summary>
        public interface IStyledLabelProvider : IBaseLabelProvider
        {
            StyledString getStyledText(object element);
            Image getImage(object element);
        }

        private readonly IStyledLabelProvider styledLabelProvider;

        public DelegatingStyledCellLabelProvider(IStyledLabelProvider labelProvider) { styledLabelProvider = labelProvider; }

        public override string getText(object element) => styledLabelProvider.getStyledText(element)?.getString();

        public override Image getImage(object element) => styledLabelProvider.getImage(element);

        public override void addListener(ILabelProviderListener listener) => styledLabelProvider.addListener(listener);

        public override void removeListener(ILabelProviderListener listener) => styledLabelProvider.removeListener(listener);

        public override bool isLabelProperty(object element, string property) => styledLabelProvider.isLabelProperty(element, property);

        public override void dispose() => styledLabelProvider.dispose();
    }
}
