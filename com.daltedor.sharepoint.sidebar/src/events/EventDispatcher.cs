using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.events
{
	/// <summary>
	/// Keeps a list of listeners and hands each fired event to all of them, in the order they were
	/// added. Disposing the dispatcher drops its listeners.
	/// </summary>
	[Signature("<Evt:Lcom/daltedor/sharepoint/sidebar/events/Event;Listener::Lcom/daltedor/sharepoint/sidebar/events/IEventListener<TEvt;>;>Lcom/daltedor/common/DisposableBase$WithCleanup;")]
	public abstract class EventDispatcher : com.daltedor.common.DisposableBase.WithCleanup
	{
		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger("com.daltedor.sharepoint.sidebar.events.EventDispatcher");

		private readonly java.util.ArrayList _listeners = new java.util.ArrayList();

		/// <summary>Makes sure the class is initialized (called from subclasses' static initializers).</summary>
		internal static void ClassInit()
		{
			Log.finest("EventDispatcher initialized");
		}

		/// <summary>Adds the listener unless it is already there.</summary>
		public virtual void addListener(IEventListener listener)
		{
			lock (_listeners)
			{
				if (listener != null && !_listeners.contains(listener))
				{
					_listeners.add(listener);
				}
			}
		}

		public virtual void removeListener(IEventListener listener)
		{
			lock (_listeners)
			{
				_listeners.remove(listener);
			}
		}

		/// <summary>Hands the event to every listener registered when it is fired.</summary>
		protected virtual void fireEvent(Event e)
		{
			object[] listeners;
			lock (_listeners)
			{
				listeners = _listeners.toArray();
			}
			foreach (object listener in listeners)
			{
				((IEventListener)listener).handleEvent(e);
			}
		}

		protected internal override void disposeInternal()
		{
			lock (_listeners)
			{
				_listeners.clear();
			}
			base.disposeInternal();
		}
	}
}
