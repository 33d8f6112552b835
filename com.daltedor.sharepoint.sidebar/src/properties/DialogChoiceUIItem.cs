/*
 * Adapts a choice field's value between its ChoiceValue storage and the property sheet. Reading
 * joins the selected values with semicolons. Decoding turns an edited value into an index array or
 * a string array, and setValue writes whichever it receives back. Two shared IndexValueWrapper
 * sentinels stand for deleted and empty values.
 */
using System;
using Integer = java.lang.Integer;
using String = System.String;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class DialogChoiceUIItem : ChoicePropertyUIItem
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

		private static ChoiceDialog.IndexValueWrapper s_deletedValue;

		private static ChoiceDialog.IndexValueWrapper s_emptyNullValue;

		/// <summary>
		/// The first access to the class, including a call to ClassInit, runs this constructor. The
		/// two sentinels differ only in their single index: int.MinValue for deleted and
		/// int.MaxValue for empty.
		/// </summary>
		static DialogChoiceUIItem()
		{
			s_deletedValue = new ChoiceDialog.IndexValueWrapper(new int[] { int.MinValue }, "");
			s_emptyNullValue = new ChoiceDialog.IndexValueWrapper(new int[] { int.MaxValue }, "");
		}

		public DialogChoiceUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
		}

		protected internal override FieldPropertyDescriptor createPropertyDescriptor()
		{
			com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition fieldDefinition = (com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition)_fieldDefinition;
			return new ChoicePropertyDescriptor(this, fieldDefinition);
		}

		public override object getPropertyValue()
		{
			com.daltedor.contentlibrary.metadata.ChoiceValue value = (com.daltedor.contentlibrary.metadata.ChoiceValue)_fieldInfo.getValue();
			String joined = "";
			String[] wrapperValue = getWrapperValue(value);
			// A null wrapper value is reported as Integer -1 rather than as text.
			if (wrapperValue == null)
			{
				return Integer.valueOf(-1);
			}
			if (wrapperValue.Length == 0)
			{
				// An empty selection also maps to -1 for a required non-lookup field that has a
				// default choice; otherwise it reads as an empty string.
				if (_fieldDefinition.getFieldType() != com.daltedor.contentlibrary.metadata.FieldTypeEnum.Lookup && ((com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition)_fieldDefinition).isRequired() && ((com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition)_fieldDefinition).getDefaultChoice() != null)
				{
					return Integer.valueOf(-1);
				}
				return "";
			}
			// Example: values A and B join to "A;B", with no separator before the first value.
			for (int i = 0; i < wrapperValue.Length; i++)
			{
				if (i != 0)
				{
					joined = joined + ";";
				}
				joined = joined + wrapperValue[i];
			}
			return joined;
		}

		public override object decodeValueWithoutDeleted(object val)
		{
			object decoded = base.decodeValueWithoutDeleted(val);
			if (decoded == null)
			{
				return null;
			}
			if (decoded is ChoiceDialog.IndexValueWrapper)
			{
				return ((ChoiceDialog.IndexValueWrapper)decoded).getIndexes();
			}
			// Plain text is split on semicolons, the inverse of the join in getPropertyValue, so
			// "A;B" becomes a two-element array.
			return java.lang.String.instancehelper_split(decoded.ToString(), ";");
		}

		public override void setValue(object value)
		{
			// An int[] from an IndexValueWrapper is applied by index; anything else is cast to
			// String[], which is what the split in decodeValueWithoutDeleted produces.
			if (value is int[])
			{
				((com.daltedor.contentlibrary.metadata.ChoiceValue)_fieldInfo.getValue()).setValueByIndex((int[])value);
			}
			else
			{
				((com.daltedor.contentlibrary.metadata.ChoiceValue)_fieldInfo.getValue()).setValue((String[])value);
			}
		}

		protected internal override object getDeletedValue()
		{
			return s_deletedValue;
		}

		public override object getEmptyValue()
		{
			return s_emptyNullValue;
		}

		protected internal override bool isEmptyValue(object val)
		{
			return s_emptyNullValue.equals(val);
		}
	}
}
