/*
 * Supplies the property descriptor for the moderation-status item. It passes its owner to the base
 * descriptor, and its editor factory returns null, so it supplies no cell editor.
 */
using IKVM.Attributes;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class ModerationStatusPropertyDescriptor : FieldPropertyDescriptor
	{
		[LineNumberTable(new byte[]
		{
			159,
			140,
			130,
			106
		})]
		public ModerationStatusPropertyDescriptor(BasePropertyUIItem owner) : base(owner)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			227,
			70
		})]
		protected internal override CellEditor createPropertyEditorImpl(Composite parent)
		{
			CellEditor result = null;
			return result;
		}
	}
}
