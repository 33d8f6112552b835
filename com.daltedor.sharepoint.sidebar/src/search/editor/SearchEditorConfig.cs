/*
 * Supplies a search editor with fixed settings: the given fields wrapped in a
 * SearchFieldsProvider, the operator array passed in, a default theme, and a watermark that starts
 * as the TypeSearchHere message and can be replaced later. Auto-completion is on, auto-ellipsis is
 * off, and history is always empty. Only fields whose type string equals "System.Boolean" get a
 * possible-values set; every other field gets null. Every getter is virtual, so a subclass can
 * override a single setting.
 */
using System;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    public class SearchEditorConfig : object, ISearchEditorConfig
    {
        private readonly ISearchFieldsProvider _searchFieldsProvider;
        /// <summary>
        /// Stored without copying, so getOperators hands back this same array and any change a
        /// caller makes to it shows on later calls.
        /// </summary>
        private ISearchOperator[] _operators;
        private IFancyPopupListTheme _theme;
        private string _watermark;

        public SearchEditorConfig(SearchMetadata[] fields, ISearchOperator[] operators)
        {
            _searchFieldsProvider = new SearchFieldsProvider(fields);
            _operators = operators;
            _theme = new DefaultFancyListTheme();
            _watermark = SearchMessages.TypeSearchHere;
        }

        public virtual bool isAutoEliipsisEnabled()
        {
            return false;
        }

        public virtual ISearchFieldsProvider getSearchFieldsProvider()
        {
            return _searchFieldsProvider;
        }

        public virtual ISearchOperator[] getOperators()
        {
            return _operators;
        }

        /// <summary>
        /// Builds a new zero-length array on each call whatever the prefix, so callers get an empty
        /// list rather than null.
        /// </summary>
        public virtual string[] getHistory(string prefix)
        {
            return new string[0];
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
            return _theme;
        }

        public virtual string getWatermark()
        {
            return _watermark;
        }

        public virtual void setWatermark(string watermark)
        {
            _watermark = watermark;
        }

        public virtual string getDropdownTip()
        {
            return SearchMessages.AdvancedSearchBy;
        }

        public virtual bool isAutoCompletionEnabled()
        {
            return true;
        }
    }
}
