/*
 * Extends the SWT Event with drag-and-drop fields: transfer types, operation and feedback bits,
 * and an image; its internal constructor limits creation to this assembly.
 */
namespace com.daltedor.common.dnd
{
	public class DNDEvent : global::org.eclipse.swt.widgets.Event
	{
		public global::org.eclipse.swt.dnd.TransferData dataType;

		public global::org.eclipse.swt.dnd.TransferData[] dataTypes;

		public int operations;

		public int feedback;

		public global::org.eclipse.swt.graphics.Image image;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal DNDEvent()
		{
		}
	}
}
