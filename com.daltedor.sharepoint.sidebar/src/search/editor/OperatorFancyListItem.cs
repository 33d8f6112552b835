/*
 * Presents an ISearchOperator as a context item in the popup list. The item is labelled with the
 * operator's name and friendly name, prompts with the shared add-operator message, and is coloured
 * with the theme's OperatorInList slot.
 */
using System;
using com.daltedor.contentlibrary.search;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    class OperatorFancyListItem : FancyListItem
    {
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 98, 106 })]
        public OperatorFancyListItem(ISearchOperator dataItem)
            : 
            base(dataItem)

        {
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 109 })]
        public override string getText()
        {
            ISearchOperator searchOperator = (ISearchOperator)getDataItem();
            // Java's String.format fills the two %s slots in order, so a name N and friendly name
            // F give "N (F)". Both values are read from the operator again on each call.
            return java.lang.String.format("%s (%s)", new object[2]
			{
				searchOperator.getName(),
				searchOperator.getFriendlyName()
			});
        }

        [global::IKVM.Attributes.LineNumberTable(22)]
        public override bool isContextItem()
        {
            return true;
        }

        [global::IKVM.Attributes.LineNumberTable(26)]
        public override string getContextPromptText()
        {
            return SearchMessages.AddSearchOperator;
        }

        [global::IKVM.Attributes.LineNumberTable(30)]
        public override Color getColor(IFancyPopupListTheme theme)
        {
            return theme.getColor(IFancyPopupListTheme.Colors.OperatorInList);
        }
    }
}
