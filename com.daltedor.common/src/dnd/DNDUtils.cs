/*
 * Converts between the program's own DNDEvent objects and SWT's internal drag-and-drop event
 * types, and calls SWT Transfer conversion methods through reflection. The static constructor
 * looks up the needed constructors, fields and methods once and marks them accessible, and the
 * public methods then use those cached handles. An update is a round trip: the caller's event is
 * copied into a fresh internal SWT event, SWT's source or target event writes into it, and the
 * result is copied back. Reflection failures are reported through SWT.error with
 * ERROR_FAILED_EXEC.
 */
using System;
using java.lang.reflect;
using org.eclipse.swt;
using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.dnd
{
	public class DNDUtils : java.lang.Object
	{
		public const string OUTLOOK_DRAG_FOLDER_PREFIX = "Outlook:\\";

		public const string DROP_TARGET_KEY = "DropTarget";

		public const string DRAG_SOURCE_KEY = "DragSource";

		/// <summary>
		/// Logger named after the class's Java class name; it is written to only when the static
		/// lookups fail.
		/// </summary>
		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(DNDUtils).TypeHandle).getName());

		/// <summary>
		/// The handles from here on are filled once by the static constructor and shared by every
		/// call.
		/// </summary>
		private static Method Transfer_nativeToJava;

		private static Method Transfer_javaToNative;

		private static Constructor DNDEventCtor;

		private static Field DNDEvent_dataType;

		private static Field DNDEvent_dataTypes;

		private static Field DNDEvent_operations;

		private static Field DNDEvent_feedback;

		private static Field DNDEvent_image;

		private static Constructor DragSourceEventCtor;

		private static Constructor DropTargetEventCtor;

		private static Method DragSourceEvent_updateEvent;

		private static Method DropTargetEvent_updateEvent;

		/// <summary>
		/// Builds an SWT DragSourceEvent through its declared constructor that takes an internal
		/// DNDEvent, which toSWTDNDEvent first builds from the given event.
		/// </summary>
		public static DragSourceEvent createDragSourceEvent(DNDEvent @event)
		{
			try
			{
				return (DragSourceEvent)DragSourceEventCtor.newInstance(new object[] { toSWTDNDEvent(@event) });
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Cannot create drag source event");
			}
			return null;
		}

		/// <summary>
		/// Copies the given event into a new internal SWT event, lets the DragSourceEvent write its
		/// own field values into it through updateEvent, then copies everything back. The caller's
		/// event therefore ends up holding the drag source's values. The order matters: copying
		/// back before the invoke would leave the caller's event unchanged.
		/// </summary>
		public static void updateDNDEvent(DragSourceEvent sourceEvent, DNDEvent @event)
		{
			try
			{
				Event swtEvent = toSWTDNDEvent(@event);
				DragSourceEvent_updateEvent.invoke(sourceEvent, new object[] { swtEvent });
				fromSWTDNDEvent(swtEvent, @event);
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Unable to update DNDEvent from drag source event");
			}
		}

		/// <summary>
		/// Drop-target counterpart of createDragSourceEvent, using the DropTargetEvent constructor
		/// found in the static constructor.
		/// </summary>
		public static DropTargetEvent createDropTargetEvent(DNDEvent @event)
		{
			try
			{
				return (DropTargetEvent)DropTargetEventCtor.newInstance(new object[] { toSWTDNDEvent(@event) });
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Cannot create drag source event");
			}
			return null;
		}

		/// <summary>
		/// Same three-step round trip as the drag-source overload, but through
		/// DropTargetEvent.updateEvent.
		/// </summary>
		public static void updateDNDEvent(DropTargetEvent targetEvent, DNDEvent @event)
		{
			try
			{
				Event swtEvent = toSWTDNDEvent(@event);
				DropTargetEvent_updateEvent.invoke(targetEvent, new object[] { swtEvent });
				fromSWTDNDEvent(swtEvent, @event);
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Unable to update DNDEvent from drop target event");
			}
		}

		/// <summary>
		/// Creates an empty internal DNDEvent through its no-argument constructor. It copies the
		/// base Event fields with JUIUtil.copyBaseEvent, then sets the five DND fields. The
		/// operations and feedback values are boxed as java.lang.Integer because reflective
		/// Field.set takes objects.
		/// </summary>
		public static Event toSWTDNDEvent(DNDEvent @event)
		{
			try
			{
				Event swtEvent = (Event)DNDEventCtor.newInstance(new object[0]);
				global::com.daltedor.common.JUIUtil.copyBaseEvent(@event, swtEvent);
				DNDEvent_dataType.set(swtEvent, @event.dataType);
				DNDEvent_dataTypes.set(swtEvent, @event.dataTypes);
				DNDEvent_operations.set(swtEvent, java.lang.Integer.valueOf(@event.operations));
				DNDEvent_feedback.set(swtEvent, java.lang.Integer.valueOf(@event.feedback));
				DNDEvent_image.set(swtEvent, @event.image);
				return swtEvent;
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Cannot create SWT DND event");
			}
			return null;
		}

		/// <summary>
		/// Reverse of toSWTDNDEvent: the base fields are copied first, then the five DND fields are
		/// read back, with operations and feedback unboxed from Integer.
		/// </summary>
		public static void fromSWTDNDEvent(Event swtDNDEvent, DNDEvent @event)
		{
			try
			{
				global::com.daltedor.common.JUIUtil.copyBaseEvent(swtDNDEvent, @event);
				@event.dataType = (TransferData)DNDEvent_dataType.get(swtDNDEvent);
				@event.dataTypes = (TransferData[])DNDEvent_dataTypes.get(swtDNDEvent);
				@event.operations = ((java.lang.Integer)DNDEvent_operations.get(swtDNDEvent)).intValue();
				@event.feedback = ((java.lang.Integer)DNDEvent_feedback.get(swtDNDEvent)).intValue();
				@event.image = (Image)DNDEvent_image.get(swtDNDEvent);
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Cannot create SWT DND event");
			}
		}

		/// <summary>
		/// Resolves each reflective handle in a fixed order and marks it accessible. The
		/// DragSourceEvent and DropTargetEvent lookups need the dndEventClass found earlier. On
		/// success the method returns before the log line. If any step throws, the remaining
		/// lookups are not run and a SEVERE log entry is the only record.
		/// </summary>
		static DNDUtils()
		{
			try
			{
				Transfer_nativeToJava = ikvm.runtime.Util.getClassFromTypeHandle(typeof(Transfer).TypeHandle).getDeclaredMethod("nativeToJava", new java.lang.Class[1]
				{
					ikvm.runtime.Util.getClassFromTypeHandle(typeof(TransferData).TypeHandle)
				});
				Transfer_nativeToJava.setAccessible(true);
				Transfer_javaToNative = ikvm.runtime.Util.getClassFromTypeHandle(typeof(Transfer).TypeHandle).getDeclaredMethod("javaToNative", new java.lang.Class[2]
				{
					ikvm.runtime.Util.getClassFromTypeHandle(typeof(object).TypeHandle),
					ikvm.runtime.Util.getClassFromTypeHandle(typeof(TransferData).TypeHandle)
				});
				Transfer_javaToNative.setAccessible(true);
				java.lang.Class dndEventClass = java.lang.Class.forName("org.eclipse.swt.dnd.DNDEvent");
				DNDEventCtor = dndEventClass.getDeclaredConstructor(new java.lang.Class[0]);
				DNDEventCtor.setAccessible(true);
				DNDEvent_dataType = dndEventClass.getDeclaredField("dataType");
				DNDEvent_dataType.setAccessible(true);
				DNDEvent_dataTypes = dndEventClass.getDeclaredField("dataTypes");
				DNDEvent_dataTypes.setAccessible(true);
				DNDEvent_operations = dndEventClass.getDeclaredField("operations");
				DNDEvent_operations.setAccessible(true);
				DNDEvent_feedback = dndEventClass.getDeclaredField("feedback");
				DNDEvent_feedback.setAccessible(true);
				DNDEvent_image = dndEventClass.getDeclaredField("image");
				DNDEvent_image.setAccessible(true);
				DragSourceEventCtor = ikvm.runtime.Util.getClassFromTypeHandle(typeof(DragSourceEvent).TypeHandle).getDeclaredConstructor(new java.lang.Class[1] { dndEventClass });
				DragSourceEventCtor.setAccessible(true);
				DragSourceEvent_updateEvent = ikvm.runtime.Util.getClassFromTypeHandle(typeof(DragSourceEvent).TypeHandle).getDeclaredMethod("updateEvent", new java.lang.Class[1] { dndEventClass });
				DragSourceEvent_updateEvent.setAccessible(true);
				DropTargetEventCtor = ikvm.runtime.Util.getClassFromTypeHandle(typeof(DropTargetEvent).TypeHandle).getDeclaredConstructor(new java.lang.Class[1] { dndEventClass });
				DropTargetEventCtor.setAccessible(true);
				DropTargetEvent_updateEvent = ikvm.runtime.Util.getClassFromTypeHandle(typeof(DropTargetEvent).TypeHandle).getDeclaredMethod("updateEvent", new java.lang.Class[1] { dndEventClass });
				DropTargetEvent_updateEvent.setAccessible(true);
				return;
			}
			catch (Exception)
			{
			}
			Log.log(java.util.logging.Level.SEVERE, "Failed to initialize swt.dnd reflection");
		}

		/// <summary>
		/// Decides whether two TransferData values describe the same format. The same reference,
		/// including two nulls, gives true, while exactly one null gives false. Otherwise type and
		/// the formatetc fields cfFormat, dwAspect and tymed must all match, so two separate
		/// instances with equal values also give true.
		/// </summary>
		public static bool sameType(TransferData data1, TransferData data2)
		{
			if ((object)data1 == data2)
			{
				return true;
			}
			if ((object)data1 == null || (object)data2 == null)
			{
				return false;
			}
			if (data1.type == data2.type && data1.formatetc.cfFormat == data2.formatetc.cfFormat && data1.formatetc.dwAspect == data2.formatetc.dwAspect && data1.formatetc.tymed == data2.formatetc.tymed)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Calls Transfer.nativeToJava through the cached reflective handle to turn native drag
		/// data into a Java object.
		/// </summary>
		public static object nativeToJava(Transfer transfer, TransferData transferData)
		{
			try
			{
				return Transfer_nativeToJava.invoke(transfer, new object[1] { transferData });
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Cannot get Java data from IKE DND data");
			}
			return null;
		}

		/// <summary>
		/// Calls Transfer.javaToNative reflectively so the transfer writes the Java object into
		/// transferData for the native side.
		/// </summary>
		public static void javaToNative(Transfer transfer, object data, TransferData transferData)
		{
			try
			{
				Transfer_javaToNative.invoke(transfer, new object[2] { data, transferData });
			}
			catch (Exception ex)
			{
				SWT.error(SWT.ERROR_FAILED_EXEC, ex, "Cannot get OLE DND data from Java data");
			}
		}
	}
}
