namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Filter of a FilteredItemsMultiSelectionDialog: holds the text typed in the dialog's pattern
    /// field when it was created and decides which items the list shows.
    /// </summary>
    public abstract class ItemsFilter : java.lang.Object
    {
        protected internal PatternMatcher patternMatcher;

        /// <summary>
        /// Takes the dialog's current pattern text; before the pattern field exists (or for "*")
        /// the pattern is empty and lets every item through.
        /// </summary>
        protected ItemsFilter(FilteredItemsMultiSelectionDialog dialog)
        {
            string text = "";
            if (dialog != null && dialog.pattern != null && !dialog.pattern.isDisposed())
                text = dialog.pattern.getText();
            if ("*".Equals(text))
                text = "";
            patternMatcher = new PatternMatcher(text);
        }

        public virtual string getPattern()
        {
            return patternMatcher.getPattern();
        }

        /// <summary>
        /// True when the given filter can only narrow what this one kept (its pattern is this
        /// pattern or extends it), so its items can be taken from this filter's result.
        /// </summary>
        public virtual bool isSubFilter(ItemsFilter filter)
        {
            if (filter == null)
                return false;
            return java.lang.String.instancehelper_startsWith(filter.getPattern().ToLowerInvariant(), getPattern().ToLowerInvariant());
        }

        public abstract bool matchItem(object item);

        /// <summary>
        /// Whether an item kept by an earlier filter can be reused for this one.
        /// </summary>
        public abstract bool isConsistentItem(object item);

        /// <summary>
        /// The typed text, trimmed.
        /// </summary>
        public class PatternMatcher : java.lang.Object
        {
            private readonly string _pattern;

            public PatternMatcher(string pattern)
            {
                _pattern = pattern == null ? "" : pattern.Trim();
            }

            public virtual string getPattern()
            {
                return _pattern;
            }
        }
    }
}
