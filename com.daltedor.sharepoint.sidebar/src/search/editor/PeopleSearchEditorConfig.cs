/*
 * Brings together the constructor's field list, the SocialProvider singleton and the base class's
 * history to serve the lookups the search editor calls. Only getPossibleValues is left to the base
 * class.
 */
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;
using java.util;
using java.lang;
using ikvm.@internal;
using Modifiers = global::IKVM.Attributes.Modifiers;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    /// <summary>
    /// Search editor setup for people search: its own field provider, the social operator set and
    /// the history kept under SearchContext.PEOPLE.
    /// </summary>
    public class PeopleSearchEditorConfig : SearchEditorConfigBase
    {
        [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
        private ISearchFieldsProvider _searchFieldsProvider;

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 66, 139, 109 })]
        public PeopleSearchEditorConfig(SearchPanel.Controller controller, ISearchHistory history, SearchMetadata[] fields)
            : 
            base(controller, history)

        {
            // Created once per config, so every call to getSearchFieldsProvider returns this same
            // provider, built over the fields array given here.
            this._searchFieldsProvider = new PeopleSearchFieldsProvider(fields);
        }

        [global::IKVM.Attributes.LineNumberTable(23)]
        public override ISearchFieldsProvider getSearchFieldsProvider()
        {
            return this._searchFieldsProvider;
        }

        [global::IKVM.Attributes.LineNumberTable(28)]
        public override ISearchOperator[] getOperators()
        {
            // Fetched from the SocialProvider singleton on every call rather than stored, so this
            // config returns whatever operators that provider holds at the time of the call.
            return SocialProvider.instance().getPeopleSearchOperators();
        }

        [global::IKVM.Attributes.LineNumberTable(33)]
        public override ISearchPossibleValues getPossibleValues(SearchMetadata field)
        {
            // Delegates unchanged to the base class, so people search gets the same possible
            // values the base config gives for the field.
            return base.getPossibleValues(field);
        }

        [global::IKVM.Attributes.LineNumberTable(38)]
        public override string[] getHistory(string prefix)
        {
            // Reads the base class's _history under SearchContext.PEOPLE and passes the prefix
            // through unchanged.
            return _history.getHistory(SearchContext.PEOPLE, prefix);
        }
    }
}
