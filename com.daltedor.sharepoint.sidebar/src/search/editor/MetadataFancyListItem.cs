/*
 * Wraps a SearchMetadata field as a popup list entry. Its label is an optional display name, or
 * else the field's own name. It always counts as a context item, with a prompt fixed at
 * construction, and it takes the theme's FieldInList colour.
 */
using Modifiers = global::IKVM.Attributes.Modifiers;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    using org.eclipse.swt.graphics;
    using com.daltedor.contentlibrary.search;
    using ikvm.@internal;

    class MetadataFancyListItem : FancyListItem
    {
        [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
        private string _displayName;
        [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
        private string _contextPromtText;

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 106, 104, 104 })]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MetadataFancyListItem(SearchMetadata dataItem, string displayName, string contextPromtText)
            : base(dataItem)
        {
            _displayName = displayName;
            _contextPromtText = contextPromtText;
        }

        [global::IKVM.Attributes.LineNumberTable(23)]
        public override string getText()
        {
            // A null display name falls back to the metadata's name; any non-null display name is
            // shown as given.
            if(_displayName != null)
                return _displayName;

            // The cast relies on the data item being a SearchMetadata, which is the only type the
            // constructor accepts.
            return ((SearchMetadata)getDataItem()).name;
        }

        [global::IKVM.Attributes.LineNumberTable(27)]
        public override bool isContextItem()
        {
            return true;
        }

        [global::IKVM.Attributes.LineNumberTable(31)]
        public override string getContextPromptText()
        {
            return _contextPromtText;
        }

        [global::IKVM.Attributes.LineNumberTable(35)]
        public override Color getColor(IFancyPopupListTheme theme)
        {
            return theme.getColor(IFancyPopupListTheme.Colors.FieldInList);
        }
    }
}
