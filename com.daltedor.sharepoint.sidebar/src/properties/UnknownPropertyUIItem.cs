/*
 * Shows a string property whose value, whatever the field holds, is replaced by the
 * EditPropertyOnTheServer message.
 */
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class UnknownPropertyUIItem : StringPropertyUIItem
	{
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public UnknownPropertyUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
		}
		
		public override object getPropertyValue()
		{
			return PropertyMessages.EditPropertyOnTheServer;
        }
    }
}
