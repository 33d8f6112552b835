/*
 * Base for search editor settings that follow whichever scope the SearchPanel controller reports
 * at the moment of each call. Auto-ellipsis, auto-completion and the watermark are read from
 * getCurrentScope() every time, so they change as the scope changes. With no scope, auto-ellipsis
 * is off, auto-completion is on and the watermark is empty. Operators come from
 * SearchEditorParser.OPERATORS, and one theme instance is shared by all instances through a static
 * field. Subclasses supply the fields provider and the history lookup, and can use the protected
 * _history given at construction.
 */
using System;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    public abstract class SearchEditorConfigBase : object, ISearchEditorConfig
    {
        private static readonly DefaultFancyListTheme THEME;
        private com.daltedor.sharepoint.sidebar.toolkit.SearchPanel.Controller _controller;
        protected internal ISearchHistory _history;

        static SearchEditorConfigBase()
        {
            THEME = new DefaultFancyListTheme();
        }

        public SearchEditorConfigBase(com.daltedor.sharepoint.sidebar.toolkit.SearchPanel.Controller controller, ISearchHistory history)
        {
            _controller = controller;
            _history = history;
        }

        public virtual bool isAutoEliipsisEnabled()
        {
            // The null test must come first: the && short-circuit keeps the scope's own
            // isAutoEliipsisEnabled from being called on a null scope.
            if (_controller.getCurrentScope() != null && _controller.getCurrentScope().isAutoEliipsisEnabled())
            {
                return true;
            }
            return false;
        }

        public virtual bool isAutoCompletionEnabled()
        {
            // Only a scope that reports completion as disabled turns it off; a missing scope
            // leaves it on, the opposite default from auto-ellipsis above.
            if (_controller.getCurrentScope() != null && !_controller.getCurrentScope().isAutoCompletionEnabled())
            {
                return false;
            }
            return true;
        }

        public virtual ISearchOperator[] getOperators()
        {
            return SearchEditorParser.OPERATORS;
        }

        public virtual ISearchPossibleValues getPossibleValues(SearchMetadata field)
        {
            if (java.lang.String.instancehelper_equals(field.type, "System.Boolean"))
            {
                return BooleanPossibleValues.Default;
            }
            return null;
        }

        public virtual IFancyPopupListTheme getTheme()
        {
            return THEME;
        }

        public virtual string getDropdownTip()
        {
            return SearchMessages.AdvancedSearchBy;
        }

        /// <summary>
        /// With no scope selected, the watermark is empty.
        /// </summary>
        public virtual string getWatermark()
        {
            if (_controller.getCurrentScope() == null)
            {
                return "";
            }
            return _controller.getCurrentScope().getWatermark();
        }

        public abstract ISearchFieldsProvider getSearchFieldsProvider();

        public abstract string[] getHistory(string prefix);
    }
}
