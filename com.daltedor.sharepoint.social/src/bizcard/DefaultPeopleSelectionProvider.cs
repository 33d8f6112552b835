/*
 * Watches selection changes in every Eclipse workbench window and forwards people-selection events
 * to the registered listeners. The constructor hooks every open window and registers itself for
 * windows opened later. Each window gets a post-selection listener and a perspective listener.
 * Each selection change takes an increasing call id from getNextCallID and goes to
 * handleSelection. notifyListeners drops any event whose id is below the last one delivered, then
 * hands a SelectionNotifier to JUIUtil.syncExec, which runs every listener with the same event.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.social.bizcard
{
	[Implements(new string[]{"com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionProvider", "org.eclipse.ui.ISelectionListener", "org.eclipse.ui.IWindowListener"})]
	public partial class DefaultPeopleSelectionProvider : java.lang.Object, com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionProvider, org.eclipse.ui.ISelectionListener, java.util.EventListener, org.eclipse.ui.IWindowListener
	{
		// Created once by getCallerId and passed to getLogger in the static constructor.
		private sealed class CallerIdHelper : ikvm.@internal.CallerID
		{
			internal CallerIdHelper()
			{
			}
		}
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		static private java.util.logging.Logger Log;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/IPeopleSelectionList" +
			"ener;>;")]
		private java.util.List _listeners;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/WeakHashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private java.util.WeakHashMap _emailsCache;
		private bool _calendarPluginInstalled;
		private string _loggedInUserEmail;
		// The next id to hand out; _lastSuccessID holds the highest id that passed canNotify.
		private int _callId;
		private int _lastSuccessID;
		private sealed class PerspectiveListener : java.lang.Object, org.eclipse.ui.IPerspectiveListener
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private DefaultPeopleSelectionProvider _dpsp;
			[LineNumberTable(new byte[] {
				159, 142, 98, 232, 160, 148
			})]
			public  PerspectiveListener(DefaultPeopleSelectionProvider dpsp)
			{
				this._dpsp = dpsp;
			}
			
			[LineNumberTable(153)]
			public  void perspectiveChanged(org.eclipse.ui.IWorkbenchPage arg0, org.eclipse.ui.IPerspectiveDescriptor arg1, string arg2)
			{
			}
			
			[LineNumberTable(new byte[] {
				159, 103, 98, 112, 105, 113, 38, 136, 
				162, 126
			})]
			public  void perspectiveActivated(org.eclipse.ui.IWorkbenchPage page, org.eclipse.ui.IPerspectiveDescriptor arg1)
			{
				DefaultPeopleSelectionProvider.Log.finest("perspectiveChanged");
				// The class name is compared case-insensitively. When the sidebar property sheet
				// is the active part, nothing is sent, so listeners keep their current selection.
				if (page.getActivePart() != null && java.lang.String.instancehelper_equalsIgnoreCase(java.lang.Object.instancehelper_getClass(page.getActivePart()).getName(), "com.daltedor.sharepoint.sidebar.properties.SidebarPropertySheet"))
				{
					return ;
				}
				// Going through selectionChanged gives the empty selection a fresh call id, so it
				// wins over any older selection still being handled.
				this._dpsp.selectionChanged(page.getActivePart(), new com.daltedor.sharepoint.sidebar.controls.EmptySelection(com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource.UNKNOWN));
			}
		}
		private sealed class SelectionNotifier : java.lang.Object, java.lang.Runnable
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private DefaultPeopleSelectionProvider _dpsp;
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent _event;
			[LineNumberTable(new byte[] {
				159, 142, 98, 239, 160, 72
			})]
			public  SelectionNotifier(DefaultPeopleSelectionProvider dpsp, com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent ipse)
			{
				this._dpsp = dpsp;
				this._event = ipse;
			}
			
			[LineNumberTable(new byte[] {
				159, 124, 162, 127, 1, 45, 137
			})]
			public  void run()
			{
				// Every listener gets the same event object, one after another, on the thread that
				// runs this notifier.
				java.util.Iterator iterator = DefaultPeopleSelectionProvider.accessListeners(this._dpsp).iterator();
				while (((bool)iterator.hasNext()))
				{
					com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener l = (com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener) iterator.next();
					l.selectionChanged(this._event);
				}
			}
		}
		private static ikvm.@internal.CallerID callerId;
		
		
		[LineNumberTable(36)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		static internal java.util.List accessListeners(DefaultPeopleSelectionProvider dpsp)
		{
			return dpsp._listeners;
		}
		
		[LineNumberTable(new byte[] {
			159, 105, 66, 109, 239, 82
		})]
		public virtual  void  windowOpened(org.eclipse.ui.IWorkbenchWindow window)
		{
			// Post-selection events come from this window's selection service into
			// selectionChanged.
			window.getSelectionService().addPostSelectionListener(this);
			window.addPerspectiveListener(new DefaultPeopleSelectionProvider.PerspectiveListener(this));
		}
		
		[LineNumberTable(new byte[] {
			159, 125, 130, 117, 130, 239, 69
		})]
		protected internal virtual  void  notifyListeners(com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent @event, int currentCallID, org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// A cancelled monitor or a stale id stops delivery. For example, ids 3 and 4 start,
			// and 4 is delivered first, setting the last id to 4. Then 3 is rejected because 3 <
			// 4.
			if (((object) monitor != null && monitor.isCanceled()) || !canNotify(currentCallID))
			{
				return ;
			}
			com.daltedor.common.JUIUtil.syncExec(new DefaultPeopleSelectionProvider.SelectionNotifier(this, @event));
		}
		
		[LineNumberTable(new byte[] {
			159, 121, 162, 106, 99, 104
		})]
		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool canNotify(int currentCallID)
		{
			// An id equal to the last one still passes, and the stored value never decreases.
			if (currentCallID < ((int) this._lastSuccessID))
				return false;
			this._lastSuccessID = currentCallID;
			return true;
		}
		
		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		private int getNextCallID()
		{
			// Returns the current value and then increments it, so the first call gets 0. Being
			// synchronized means two callers never get the same id.
			int result = this._callId;
			this._callId = result + 1;
			return result;
		}
		
		[LineNumberTable(new byte[] {
			159, 126, 98, 108
		})]
		public virtual  void  notifyListeners(com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent @event, int currentCallID)
		{
			// With a null monitor, only the call-id check in canNotify decides delivery.
			this.notifyListeners(@event, currentCallID, (org.eclipse.core.runtime.IProgressMonitor) null);
		}
		
		[LineNumberTable(new byte[] {
			159, 111, 98, 105, 131, 112, 110
		})]
		private bool notifyPeopleSelectionListeners(int currentCallId, object element)
		{
			// Returns false and sends nothing when element is not an event. It returns true once
			// the event is passed on, even if canNotify then drops it.
			if (!(element is com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent))
			{
				return false;
			}
			DefaultPeopleSelectionProvider.Log.finest("IPeopleSelectionEvent");
			this.notifyListeners((com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent) element, currentCallId);
			return true;
		}
		
		internal static ikvm.@internal.CallerID getCallerId()
		{
			// Built on the first call and reused afterwards.
			if ((object) callerId == null)
				callerId = new DefaultPeopleSelectionProvider.CallerIdHelper();
			return callerId;
		}
		
		[LineNumberTable(34)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		static internal java.util.logging.Logger accessLog()
		{
			return DefaultPeopleSelectionProvider.Log;
		}
		
		[LineNumberTable(new byte[] {
			159, 134, 130, 26
		})]
		static  DefaultPeopleSelectionProvider()
		{
			// The logger is named after the full type name of this class.
			Log = java.util.logging.Logger.getLogger(typeof(DefaultPeopleSelectionProvider).FullName, DefaultPeopleSelectionProvider.getCallerId());
		}
		
		[LineNumberTable(new byte[] {
			159, 132, 162, 233, 61, 104, 200, 108, 
			108, 120, 41, 169, 110
		})]
		public  DefaultPeopleSelectionProvider()
		{
			this._callId = 0;
			this._lastSuccessID = 0;
			this._listeners = new java.util.ArrayList();
			this._emailsCache = new java.util.WeakHashMap();
			org.eclipse.ui.IWorkbenchWindow[] windows;
			// Only windows that are already open are hooked here; addWindowListener below makes
			// windowOpened cover the later ones.
			int count = (windows = org.eclipse.ui.PlatformUI.getWorkbench().getWorkbenchWindows()).Length;
			int i = 0;
			while (i < count)
			{
				org.eclipse.ui.IWorkbenchWindow win = windows[i];
				this.windowOpened(win);
				i++;
			}
			org.eclipse.ui.PlatformUI.getWorkbench().addWindowListener(this);
		}
		
		[LineNumberTable(new byte[] {
			159, 129, 162, 110
		})]
		public virtual  void  addSelectionListener(com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener l)
		{
			this._listeners.add(l);
		}
		
		[LineNumberTable(new byte[] {
			159, 127, 66, 110
		})]
		public virtual  void  removeSelectionListener(com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener l)
		{
			this._listeners.remove(l);
		}
		
		[LineNumberTable(new byte[] {
			159, 119, 162, 104, 107
		})]
		public virtual  void  selectionChanged(org.eclipse.ui.IWorkbenchPart part, org.eclipse.jface.viewers.ISelection selection)
		{
			// The id is taken before handling starts, so ids follow the order of selectionChanged
			// calls rather than the order handling finishes.
			int currentCallId = this.getNextCallID();
			this.handleSelection(part, selection, currentCallId);
		}
		
		[LineNumberTable(135)]
		public virtual  void  windowActivated(org.eclipse.ui.IWorkbenchWindow arg0)
		{
		}
		
		[LineNumberTable(new byte[] {
			159, 108, 162, 111
		})]
		public virtual  void  windowClosed(org.eclipse.ui.IWorkbenchWindow window)
		{
			// Removes the post-selection listener that windowOpened added for this window.
			window.getSelectionService().removePostSelectionListener(this);
		}
		
		
		[LineNumberTable(144)]
		public virtual  void  windowDeactivated(org.eclipse.ui.IWorkbenchWindow arg0)
		{
		}
	}
	
	
}
