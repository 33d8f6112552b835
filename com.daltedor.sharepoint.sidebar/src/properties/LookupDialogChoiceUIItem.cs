/*
 * Adapts the dialog-style choice item to lookup fields. It routes value conversion in both
 * directions to the static helpers in LookupChoicePropertyUIItem and casts the field definition to
 * a lookup definition for them.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	
	
	public class LookupDialogChoiceUIItem : DialogChoiceUIItem
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 140, 162, 107})]
		public LookupDialogChoiceUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(16)]
		public virtual object[] getWrapperValueSetter(System.String[] vals)
		{
			// Uses this item's own field definition, so that definition must be a
			// LookupFieldDefinition.
			return LookupChoicePropertyUIItem.getWrapperValueSetter(vals, (com.daltedor.contentlibrary.metadata.LookupFieldDefinition) base._fieldDefinition);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(21)]
		public override System.String[] convertValuesInternally(object[] vals, com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition desc, System.String curChoiceVal)
		{
			// curChoiceVal is not used. desc must actually be a LookupFieldDefinition, or the cast
			// throws.
			return LookupChoicePropertyUIItem.convertValuesInternally(vals, (com.daltedor.contentlibrary.metadata.LookupFieldDefinition) desc);
		}
		/// <summary>
		/// Triggers DialogChoiceUIItem's static setup before this class is first used.
		/// </summary>
		static LookupDialogChoiceUIItem()
		{
			DialogChoiceUIItem.ClassInit();
		}
	}
}
