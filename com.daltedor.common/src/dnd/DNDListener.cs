/*
 * Adapts raw SWT events into typed drag-source and drop-target callbacks. handleEvent switches on
 * the event type, converts the incoming DNDEvent into a DragSourceEvent or DropTargetEvent through
 * DNDUtils, lets both the registered listener and the widget's effect react to that one object,
 * then passes it with the original event to DNDUtils.updateDNDEvent. Each handled event is cast to
 * DNDEvent, and dndWidget to DragSource or DropTarget, without checks, so the widget kind must
 * match the type codes it receives.
 */
namespace com.daltedor.common.dnd
{
	internal class DNDListener : global::org.eclipse.swt.widgets.TypedListener
	{
		/// <summary>
		/// Not set by the constructor; it has to be assigned before the first event arrives,
		/// because every handled case calls a method on it.
		/// </summary>
		internal global::org.eclipse.swt.widgets.Widget dndWidget;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal DNDListener(global::org.eclipse.swt.@internal.SWTEventListener listener)
			: base(listener)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void handleEvent(global::org.eclipse.swt.widgets.Event e)
		{
			// Only the listed type codes are handled; any other type leaves the event untouched.
			switch (e.type)
			{
				// Drag-source cases call the widget's effect first and the listener second, so the
				// listener sees whatever the effect changed on the shared DragSourceEvent.
				case 2008:
					global::org.eclipse.swt.dnd.DragSourceEvent sourceEvent1 = global::com.daltedor.common.dnd.DNDUtils.createDragSourceEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					// This cast expects the listener to belong to a DragSource; a DropTarget here
					// throws.
					global::org.eclipse.swt.dnd.DragSourceEffect dragSourceEffect1 = ((global::org.eclipse.swt.dnd.DragSource) this.dndWidget).getDragSourceEffect();
					if (dragSourceEffect1 != null)
					{
						dragSourceEffect1.dragStart(sourceEvent1);
					}
					((global::org.eclipse.swt.dnd.DragSourceListener) this.eventListener).dragStart(sourceEvent1);
					// Runs after both callbacks, so the typed event reaching updateDNDEvent
					// carries the changes made by each of them.
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(sourceEvent1, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Same effect-then-listener order, routed to dragFinished.
				case 2000:
					global::org.eclipse.swt.dnd.DragSourceEvent sourceEvent2 = global::com.daltedor.common.dnd.DNDUtils.createDragSourceEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					global::org.eclipse.swt.dnd.DragSourceEffect dragSourceEffect2 = ((global::org.eclipse.swt.dnd.DragSource) this.dndWidget).getDragSourceEffect();
					if (dragSourceEffect2 != null)
					{
						dragSourceEffect2.dragFinished(sourceEvent2);
					}
					((global::org.eclipse.swt.dnd.DragSourceListener) this.eventListener).dragFinished(sourceEvent2);
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(sourceEvent2, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Same order again, routed to dragSetData.
				case 2001:
					global::org.eclipse.swt.dnd.DragSourceEvent sourceEvent3 = global::com.daltedor.common.dnd.DNDUtils.createDragSourceEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					global::org.eclipse.swt.dnd.DragSourceEffect dragSourceEffect3 = ((global::org.eclipse.swt.dnd.DragSource) this.dndWidget).getDragSourceEffect();
					if (dragSourceEffect3 != null)
					{
						dragSourceEffect3.dragSetData(sourceEvent3);
					}
					((global::org.eclipse.swt.dnd.DragSourceListener) this.eventListener).dragSetData(sourceEvent3);
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(sourceEvent3, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Drop-target cases reverse the order: the listener runs first and the effect
				// afterwards, so the effect sees the listener's changes.
				case 2002:
					global::org.eclipse.swt.dnd.DropTargetEvent targetEvent1 = global::com.daltedor.common.dnd.DNDUtils.createDropTargetEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					((global::org.eclipse.swt.dnd.DropTargetListener) this.eventListener).dragEnter(targetEvent1);
					// The effect is looked up only after the listener has returned.
					global::org.eclipse.swt.dnd.DropTargetEffect dropTargetEffect1 = ((global::org.eclipse.swt.dnd.DropTarget) this.dndWidget).getDropTargetEffect();
					if (dropTargetEffect1 != null)
					{
						dropTargetEffect1.dragEnter(targetEvent1);
					}
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(targetEvent1, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Leave notification, with the same listener-then-effect order.
				case 2003:
					global::org.eclipse.swt.dnd.DropTargetEvent targetEvent2 = global::com.daltedor.common.dnd.DNDUtils.createDropTargetEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					((global::org.eclipse.swt.dnd.DropTargetListener) this.eventListener).dragLeave(targetEvent2);
					global::org.eclipse.swt.dnd.DropTargetEffect dropTargetEffect2 = ((global::org.eclipse.swt.dnd.DropTarget) this.dndWidget).getDropTargetEffect();
					if (dropTargetEffect2 != null)
					{
						dropTargetEffect2.dragLeave(targetEvent2);
					}
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(targetEvent2, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Over notification, with the same listener-then-effect order.
				case 2004:
					global::org.eclipse.swt.dnd.DropTargetEvent targetEvent3 = global::com.daltedor.common.dnd.DNDUtils.createDropTargetEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					((global::org.eclipse.swt.dnd.DropTargetListener) this.eventListener).dragOver(targetEvent3);
					global::org.eclipse.swt.dnd.DropTargetEffect dropTargetEffect3 = ((global::org.eclipse.swt.dnd.DropTarget) this.dndWidget).getDropTargetEffect();
					if (dropTargetEffect3 != null)
					{
						dropTargetEffect3.dragOver(targetEvent3);
					}
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(targetEvent3, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Drop notification; the typed event is still handed to updateDNDEvent afterwards
				// like every other case.
				case 2006:
					global::org.eclipse.swt.dnd.DropTargetEvent targetEvent4 = global::com.daltedor.common.dnd.DNDUtils.createDropTargetEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					((global::org.eclipse.swt.dnd.DropTargetListener) this.eventListener).drop(targetEvent4);
					global::org.eclipse.swt.dnd.DropTargetEffect dropTargetEffect4 = ((global::org.eclipse.swt.dnd.DropTarget) this.dndWidget).getDropTargetEffect();
					if (dropTargetEffect4 != null)
					{
						dropTargetEffect4.drop(targetEvent4);
					}
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(targetEvent4, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Accept notification, with the same listener-then-effect order.
				case 2007:
					global::org.eclipse.swt.dnd.DropTargetEvent targetEvent5 = global::com.daltedor.common.dnd.DNDUtils.createDropTargetEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					((global::org.eclipse.swt.dnd.DropTargetListener) this.eventListener).dropAccept(targetEvent5);
					global::org.eclipse.swt.dnd.DropTargetEffect dropTargetEffect5 = ((global::org.eclipse.swt.dnd.DropTarget) this.dndWidget).getDropTargetEffect();
					if (dropTargetEffect5 != null)
					{
						dropTargetEffect5.dropAccept(targetEvent5);
					}
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(targetEvent5, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
				// Operation-change notification, with the same listener-then-effect order.
				case 2005:
					global::org.eclipse.swt.dnd.DropTargetEvent targetEvent6 = global::com.daltedor.common.dnd.DNDUtils.createDropTargetEvent((global::com.daltedor.common.dnd.DNDEvent) e);
					((global::org.eclipse.swt.dnd.DropTargetListener) this.eventListener).dragOperationChanged(targetEvent6);
					global::org.eclipse.swt.dnd.DropTargetEffect dropTargetEffect6 = ((global::org.eclipse.swt.dnd.DropTarget) this.dndWidget).getDropTargetEffect();
					if (dropTargetEffect6 != null)
					{
						dropTargetEffect6.dragOperationChanged(targetEvent6);
					}
					global::com.daltedor.common.dnd.DNDUtils.updateDNDEvent(targetEvent6, (global::com.daltedor.common.dnd.DNDEvent) e);
					break;
			}
		}
	}
}
