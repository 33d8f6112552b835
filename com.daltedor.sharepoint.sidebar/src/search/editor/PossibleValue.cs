/*
 * Holds one candidate value for a search field, together with the ISearchPossibleValues it belongs
 * to, and returns that value as the item's text.
 */
using java.lang;
using System;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.jface.viewers;
using ikvm.@internal;
using ikvm.lang;
using java.util.logging;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    [global::IKVM.Attributes.SourceFile("ISearchPossibleValues.java")]
    class PossibleValue : java.lang.Object, IPossibleValue
    {
        private string _value;
        private ISearchPossibleValues _owner;

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 105, 104, 104 })]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PossibleValue(string value, ISearchPossibleValues owner)
        {
            _owner = owner;
            _value = value;
        }

        [global::IKVM.Attributes.LineNumberTable(21)]
        public virtual string getText()
        {
            // Returns the value exactly as it was passed to the constructor, including null.
            return _value;
        }
    }
    
}
