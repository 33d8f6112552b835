/*
 * Presents a field's moderation value as a property. It builds a
 * ModerationStatusPropertyDescriptor for itself, shows the status display string or an empty
 * string, and lets the formatter choose the display name.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class ModerationStatusUIItem : BasePropertyUIItem
	{
		[LineNumberTable(new byte[]
		{
			159,
			139,
			66,
			107
		})]
		public ModerationStatusUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
		}

		[LineNumberTable(17)]
		protected internal override FieldPropertyDescriptor createPropertyDescriptor()
		{
			return new ModerationStatusPropertyDescriptor(this);
		}

		[LineNumberTable(22)]
		public override void setValue(object value)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			120,
			103
		})]
		public override object getPropertyValue()
		{
			// The field value is cast to ModerationValue; when it holds no value, an empty string
			// is shown instead of a status.
			if (((ModerationValue)this._fieldInfo.getValue()).hasValue())
			{
				return ((ModerationValue)this._fieldInfo.getValue()).getModerationStatus().getDisplayString();
			}
			return "";
		}

		[LineNumberTable(33)]
		public override string getDisplayName(ValueFormatter formatter)
		{
			// The formatter receives this item itself, so the name can depend on the item's state.
			return formatter.getModerationStatusDisplayName(this);
		}
	}
}
