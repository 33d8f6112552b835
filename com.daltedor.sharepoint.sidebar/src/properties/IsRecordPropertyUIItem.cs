/*
 * Shows a computed record field as a Yes/No property by testing one bit of its numeric string
 * value. The static isRecordField test decides which field definitions this item is used for.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	
	
	public class IsRecordPropertyUIItem : StringPropertyUIItem
	{
		private const System.String IsRecordFieldName = "_IsRecord";
		
		private const int RecordFlag = 4;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(20)]
		public static bool isRecordField(com.daltedor.contentlibrary.metadata.FieldTypeEnum fldType, com.daltedor.contentlibrary.metadata.FieldDefinition def)
		{
			// Both conditions must hold: the field type is Computed and the name is _IsRecord. A
			// field with that name but any other type gives false.
			if (fldType == com.daltedor.contentlibrary.metadata.FieldTypeEnum.Computed && def.hasName(IsRecordFieldName))
				return true;
			return false;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(22)]
		public IsRecordPropertyUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, ViewItemProperties owner)
			: base(fieldInfo, owner)
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 136, 130, 119, 116, 45})]
		public override object getPropertyValue()
		{
			System.String isRecord = ((com.daltedor.contentlibrary.metadata.StringValue) base._fieldInfo.getValue()).getValue();
			// An empty value gives No. Otherwise the text is parsed as an int and bit value 4 is
			// tested; for example, "5" (binary 101) gives Yes and "3" (binary 011) gives No.
			return !(com.daltedor.common.JTextUtil.notEmpty(isRecord) && (com.daltedor.common.JTextUtil.invParseInt(isRecord, 0) & 4) != 0) ? SideBarMessages.SimpleNo : SideBarMessages.SimpleYes;
		}
	}
}
