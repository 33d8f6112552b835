/*
 * Adapts the drop-down property item to lookup fields. Both conversion directions go to the shared
 * static helpers in LookupChoicePropertyUIItem, with the field definition cast to a lookup
 * definition.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	
	
	public class LookupDropDownPropertyUIItem : DropDownPropertyUIItem
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 140, 162, 107})]
		public LookupDropDownPropertyUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(16)]
		public virtual object[] getWrapperValueSetter(System.String[] vals)
		{
			// Converts edited strings with this item's own definition, which must be a
			// LookupFieldDefinition.
			return LookupChoicePropertyUIItem.getWrapperValueSetter(vals, (com.daltedor.contentlibrary.metadata.LookupFieldDefinition) base._fieldDefinition);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(22)]
		public override System.String[] convertValuesInternally(object[] vals, com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition desc, System.String curChoiceVal)
		{
			// The current choice value is not used. The passed choice definition must actually be
			// a LookupFieldDefinition, or the cast throws.
			return LookupChoicePropertyUIItem.convertValuesInternally(vals, (com.daltedor.contentlibrary.metadata.LookupFieldDefinition) desc);
		}
		/// <summary>
		/// Makes DropDownPropertyUIItem's static setup run before this class is first used.
		/// </summary>
		static LookupDropDownPropertyUIItem()
		{
			DropDownPropertyUIItem.ClassInit();
		}
	}
}
