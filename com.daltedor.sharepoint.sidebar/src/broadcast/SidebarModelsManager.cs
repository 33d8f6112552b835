/*
 * Routes navigation-completed notifications from sidebar models to registered listeners through
 * one static ListenerContainer. The static initializer creates the logger and then the container,
 * which is typed to NavigationBroadcastListener and built with ListenerInvoker.ASyncInvoke.
 * Callers register listeners via Dispatcher and report navigations through the static
 * onAfterNavigation, which calls the container's publisher.
 */
namespace com.daltedor.sharepoint.sidebar.broadcast
{
	using System;
	using System.Runtime.CompilerServices;
	using ikvm.@internal;
	using ikvm.lang;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using com.daltedor.common.patterns;
	using global::com.daltedor.sharepoint.sidebar.model;
	using java.lang;
	using global::java.util.logging;
	
	
	public class SidebarModelsManager : global::java.lang.Object
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public SidebarModelsManager()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 66, 159, 13, 
			98, 150
		})]
		public static void onAfterNavigation(global::com.daltedor.sharepoint.sidebar.model.SidebarModel source, global::com.daltedor.sharepoint.sidebar.broadcast.IBroadcastOperation operation, global::com.daltedor.sharepoint.sidebar.broadcast.IOperationCondition condition)
		{
				// The publisher returned by the container is cast to the listener interface so
				// that one call reaches the registered listeners; a NavigationFailedException
				// thrown back here is logged at SEVERE with an empty message and is not rethrown
				// to the caller.
				try
				{
					((global::com.daltedor.sharepoint.sidebar.broadcast.SidebarModelsManager.NavigationBroadcastListener)SidebarModelsManager._dispatcher.getPublisher()).onAfterNavigation(source, operation, condition);
				}
				catch (NavigationFailedException err)
				{
					NavigationFailedException e2 = ByteCodeHelper.MapException<NavigationFailedException>(err, ByteCodeHelper.MapFlags.NoRemapping);
					SidebarModelsManager.Log.log(Level.SEVERE, "", e2);
				}
		}
		
		/// <summary>
		/// Builds the caller identity on first use, which happens during the static initializer's
		/// logger lookup, and then returns the same object.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if ((object)_callerId == null)
			{
				_callerId = new SidebarModelsManager.CallerIdImpl();
			}
			return _callerId;
		}
		
		public static global::com.daltedor.common.patterns.ListenerContainer Dispatcher
		{
			[HideFromJava]
			get
			{
				return global::com.daltedor.sharepoint.sidebar.broadcast.SidebarModelsManager._dispatcher;
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 138, 66, 186, 58, 
			230, 60
		})]
		static SidebarModelsManager()
		{
			SidebarModelsManager.Log = Logger.getLogger(ClassLiteral<SidebarModelsManager>.Value.getName(), getCallerID());
			// Must follow the Log assignment, since the container is given the logger and would
			// otherwise receive null.
			SidebarModelsManager._dispatcher = new ListenerContainer(ClassLiteral<global::com.daltedor.sharepoint.sidebar.broadcast.SidebarModelsManager.NavigationBroadcastListener>.Value, ListenerInvoker.ASyncInvoke, global::com.daltedor.sharepoint.sidebar.broadcast.SidebarModelsManager.Log);
		}
		
		public interface NavigationBroadcastListener
		{
			/// <summary>
			/// Declares NavigationFailedException so that implementations can report a failed
			/// navigation back to onAfterNavigation.
			/// </summary>
			[Throws(new string[]
			{
				"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
			})]
			void onAfterNavigation(global::com.daltedor.sharepoint.sidebar.model.SidebarModel sm, global::com.daltedor.sharepoint.sidebar.broadcast.IBroadcastOperation ibo, global::com.daltedor.sharepoint.sidebar.broadcast.IOperationCondition ioc);
		}
		
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
		
		private static global::java.util.logging.Logger Log;
		
		[Signature("Lcom/daltedor/common/patterns/ListenerContainer<Lcom/daltedor/sharepoint/sidebar/broadca" +
            "st/SidebarModelsManager$NavigationBroadcastListener;>;")]
		internal static global::com.daltedor.common.patterns.ListenerContainer _dispatcher;
		
		private static CallerID _callerId;
	}
}
