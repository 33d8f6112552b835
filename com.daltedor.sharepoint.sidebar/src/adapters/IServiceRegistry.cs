/*
 * Registry of services keyed by their Java class, held either globally or per owner object. It
 * offers install, get, uninstall and bulk remove calls for both scopes, plus a query for all
 * classes registered to one owner. Listeners added here are told of additions through
 * serviceAdded.
 */
using IKVM.Attributes;
using System;

namespace com.daltedor.sharepoint.sidebar.adapters
{
	public interface IServiceRegistry
	{
		/// <summary>
		/// One shared SidebarServiceRegistry, created when the interface's static fields
		/// initialize.
		/// </summary>
		public static readonly IServiceRegistry instance = new impl.SidebarServiceRegistry();

		/// <summary>
		/// The Signature attribute records the Java generic form, in which the service must be of
		/// the type T named by Class&lt;T&gt;. The .NET signature only says object, so nothing
		/// checks this at compile time.
		/// </summary>
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;TT;)V")]
		void installGlobalService(java.lang.Class serviceClass, object service);

		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		object getGlobalService(java.lang.Class serviceClass);

		void removeGlobalServices();

		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;)TT;")]
		object getService(object owner, java.lang.Class serviceClass);

		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;TT;)V")]
		void installService(object owner, java.lang.Class serviceClass, object service);

		void removeServices(object owner);

		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;Z)TT;")]
		object getService(object owner, java.lang.Class serviceClass, bool flag);

		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Z)TT;")]
		object getGlobalService(java.lang.Class serviceClass, bool flag);

		void uninstallService(object owner, java.lang.Class serviceClass);

		void uninstallGlobalService(java.lang.Class serviceClass);

		java.lang.Class[] getAllServices(object owner);

		void addListener(IServiceRegistryListener listener);

		void removeListener(IServiceRegistryListener listener);

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Refers to the same object as instance above, not to a second registry.
			/// </summary>
			public static readonly IServiceRegistry instance = IServiceRegistry.instance;
		}
	}
}
