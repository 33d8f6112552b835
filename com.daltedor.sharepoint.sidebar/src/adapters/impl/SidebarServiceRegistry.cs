/*
 * Stores services in two levels: first by an arbitrary key object, then by a Class, so each key
 * holds at most one service per class. Global services live in the same store under a private
 * Object instance used as the key. Plain Object equality is identity, so only this registry's
 * global methods reach that entry. Installing creates a key's inner map on demand and notifies
 * every listener, while uninstalling and removing change the maps silently. Public methods either
 * lock the instance or delegate to locked ones.
 */
#pragma warning disable 109

namespace com.daltedor.sharepoint.sidebar.adapters.impl
{
	public class SidebarServiceRegistry : global::System.Object, global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry
	{
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
		private static global::java.util.logging.Logger Log;
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		private global::System.Object _globalKey;
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/Object;Ljava/util/Map<Ljava/lang/Class;Ljava/lang/Object;>;>;")]
		private global::java.util.Map _services;
		[global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/daltedor/sharepoint/sidebar/adapters/IServiceRegistryListene" +
			"r;>;")]
		private global::java.util.ArrayList _listeners;
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerID;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 140, 162, 201, 108, 140, 236, 57})]
		public SidebarServiceRegistry()
		{
			this._globalKey = new global::java.lang.Object();
			this._services = new global::java.util.HashMap();
			this._listeners = new global::java.util.ArrayList();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;Z)TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 133, 97, 67, 115, 100, 100, 127, 1, 163, 
105, 103, 159, 17})]
		public virtual object getService(object key, global::java.lang.Class clazz, bool silent)
		{
			global::java.util.Map map = (global::java.util.Map) this._services.get(key);
			if (map == null)
			{
				if (!silent)
				{
					global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.Log.warning(new global::java.lang.StringBuilder("Failed getting service map for key ").append(key).toString());
				}
				return null;
			}
			object @object = map.get(clazz);
			// A class that was never installed and a class installed with a null service both read
			// as null here, and both warn.
			if (@object == null && !silent)
			{
				global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.Log.warning(new global::java.lang.StringBuilder("Failed getting service for key ").append(key).append(", class ").append((object) clazz).toString());
			}
			return (object) @object;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Z)TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 125, 65, 67})]
		public virtual object getGlobalService(global::java.lang.Class clazz, bool silent)
		{
			return this.getService(this._globalKey, clazz, silent);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;TT;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 124, 98, 115, 105, 103, 180, 127, 2, 127, 
8, 42, 141})]
		public virtual void installService(object key, global::java.lang.Class clazz, object service)
		{
			global::java.util.Map map = (global::java.util.Map) this._services.get(key);
			if (map == null)
			{
				map = new global::java.util.HashMap();
				this._services.put(key, map);
			}
			map.put(clazz, service);
			{
				// Iterating a copy means a listener that adds or removes listeners during its
				// callback does not disturb this loop. The monitor is re-entrant, so such calls
				// are allowed, and they take effect from the next install.
				global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener[] listeners = (global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener[]) this._listeners.toArray((object[]) new global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener[0]); int count = listeners.Length;
				for (int j = 0; j < count; j++)
				{
					global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener l = listeners[j];
					{
						// Runs while the registry is still locked. Listeners get the key and the
						// service but not the class. An exception from a listener ends the loop
						// after the service is already stored.
						l.serviceAdded(key, service); 
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 120, 162, 115, 100, 105})]
		public virtual void uninstallService(object key, global::java.lang.Class clazz)
		{
			global::java.util.Map map = (global::java.util.Map) this._services.get(key);
			if (map != null)
			{
				map.remove((object) clazz);
			}
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 139, 98, 26})]
		static SidebarServiceRegistry()
		{
			global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry>.Value.getName(), global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.getCallerID());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 137, 130, 115, 100, 168})]
		public virtual global::java.lang.Class[] getAllServices(object key)
		{
			global::java.util.Map map = (global::java.util.Map) this._services.get(key);
			if (map == null)
			{
				return new global::java.lang.Class[0];
			}
			return (global::java.lang.Class[]) (object[]) map.keySet().toArray((object[]) new global::java.lang.Class[0]);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(32)]
		public virtual object getService(object key, global::java.lang.Class clazz)
		{
			// Non-silent form, so every miss logs a warning.
			return this.getService(key, clazz, false);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 129, 98, 110})]
		public virtual void addListener(global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener l)
		{
			// removeListener takes out only the first matching entry, so a listener added twice
			// needs two removals.
			this._listeners.add(l);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 128, 130, 110})]
		public virtual void removeListener(global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener l)
		{
			this._listeners.remove((object) l);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(63)]
		public virtual object getGlobalService(global::java.lang.Class clazz)
		{
			return this.getGlobalService(clazz, false);
		}
		
		/// <summary>
		/// Listeners see the private global Object as the key of global installs.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;TT;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 121, 130, 113})]
		public virtual void installGlobalService(global::java.lang.Class clazz, object service)
		{
			this.installService(this._globalKey, clazz, service);
			return ;
		}
		
		/// <summary>
		/// Not locked itself; the lock comes from uninstallService.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 118, 130, 112})]
		public virtual void uninstallGlobalService(global::java.lang.Class clazz)
		{
			this.uninstallService(this._globalKey, clazz);
			return ;
		}
		
		/// <summary>
		/// Drops the key's whole inner map without notice, after which getService and
		/// getAllServices treat the key as unknown.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 117, 162, 110})]
		public virtual void removeServices(object key)
		{
			this._services.remove((object) key);
		}
		
		/// <summary>
		/// After this, the next global install starts a new inner map.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
159, 115, 66, 115})]
		public virtual void removeGlobalServices()
		{
			this._services.remove(this._globalKey);
		}
		
		/// <summary>
		/// Builds the caller ID on first call, which comes from the static constructor, and returns
		/// that same instance afterwards.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.callerID == null) global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.callerID = new global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.RegistryCallerID();
			return global::com.daltedor.sharepoint.sidebar.adapters.impl.SidebarServiceRegistry.callerID;
		}
		
		/// <summary>
		/// Empty CallerID subclass whose only role is to be the object getCallerID returns.
		/// </summary>
		private sealed class RegistryCallerID : global::ikvm.@internal.CallerID
		{
			
			internal RegistryCallerID()
			{
			}
			
		}
		
	}
}
