/*
 * Label provider that shows the base text collapsed to a single line by JTextUtil.toSingleLine.
 */
using com.daltedor.common;
using IKVM.Attributes;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class MultiLineDecoretorLabelProvider : LabelProvider
	{
		[LineNumberTable(new byte[]
		{
			159,
			140,
			162,
			105
		})]
		public override string getText(object element)
		{
			string text = base.getText(element);
			return JTextUtil.toSingleLine(text);
		}

		[LineNumberTable(7)]
		public MultiLineDecoretorLabelProvider()
		{
		}
	}
}
