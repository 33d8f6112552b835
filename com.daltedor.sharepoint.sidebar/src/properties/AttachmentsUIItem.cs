/*
 * Presents an attachments field as a property item whose value is its attachment list and whose
 * writes are ignored. The item builds and keeps its own attachments descriptor, and the value is
 * only read when the field holds an attachments list value.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using java.util.logging;
using Level = java.util.logging.Level;

namespace com.daltedor.sharepoint.sidebar.properties
{

	public class AttachmentsUIItem : BasePropertyUIItem
	{
		public AttachmentsUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
		}

		protected internal override FieldPropertyDescriptor createPropertyDescriptor()
		{
			_descriptor = new AttachmentsPropertyDescriptor(this);
			return _descriptor;
		}

		public virtual object getPropertyValue(object name)
		{
			try
			{
				// Only an AttachmentsListValue that reports a value yields the list. Any other
				// value, or any exception, which is logged as severe with the field name, falls
				// through to an empty string array.
				if (_fieldValue is AttachmentsListValue && _fieldValue.hasValue())
				{
					return ((AttachmentsListValue)(object)_fieldValue).getAttachmentsList(false, new ProgressMonitorAdapter(null));
				}
			}
			catch (System.Exception ex)
			{
				AttachmentsUIItem.Log.log(Level.SEVERE, "getPropertyValue Field name : " + name, ex);
			}
			return new string[0];
		}

		public override object getPropertyValue()
		{
			return getPropertyValue(_fieldDefinition.getName());
		}

		/// <summary>
		/// Left empty, so values set through this item are discarded.
		/// </summary>
		public override void setValue(object value)
		{
		}

		public override string getDisplayName(ValueFormatter formatter)
		{
			return formatter.getAttachmentsDisplayName(this);
		}

		static AttachmentsUIItem()
		{
			// The logger takes the name of SideBarViewPart rather than this class.
			AttachmentsUIItem.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SideBarViewPart>.Value.getName());
		}

		private AttachmentsPropertyDescriptor _descriptor = null;

		private static Logger Log;
	}
}
