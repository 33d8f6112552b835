/*
 * Picks one awareness factory from plugins registered on an Eclipse extension point and hands
 * awareness creation to it. The static initializer builds the single shared instance, and its
 * private constructor loads each contributed factory, with its priority, into a priority queue. A
 * later call to initialize tries the queued factories from the lowest priority number upward and
 * keeps the first that reports success as the main factory. createAwareness forwards to that main
 * factory, so it yields null until initialize has succeeded.
 */
namespace com.daltedor.sharepoint.sidebar.awareness
{
	using System;
	using System.Runtime.CompilerServices;
	using ikvm.@internal;
	using ikvm.lang;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.lang;
	using java.util;
	using global::java.util.logging;
	using global::com.daltedor.contentlibrary;
	using global::org.eclipse.core.runtime;
	
	
	public class RootAwarenessControlFactory : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory
	{
		
		private static global::java.util.logging.Logger Log;
		
		/// <summary>
		/// Holds FactoryAndPriority entries ordered by their compareTo; the constructor fills it
		/// once, and initialize only copies it, never drains it.
		/// </summary>
		internal global::java.util.PriorityQueue _factories;
		
		internal static global::com.daltedor.sharepoint.sidebar.awareness.RootAwarenessControlFactory _instance;
		
		private global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory _mainFactory;
		
		private static CallerID _callerId;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool initialize()
		{
			// Polls a copy so that repeated initialize calls see every factory again; the copy
			// keeps the source queue's ordering, so entries come out lowest priority number first,
			// e.g. 1 before 5 before 10.
			PriorityQueue queue = new PriorityQueue(_factories);
			while (!queue.isEmpty())
			{
				RootAwarenessControlFactory.FactoryAndPriority factoryAndPriority = (RootAwarenessControlFactory.FactoryAndPriority)((object)queue.poll());
				// The first factory whose own initialize returns true wins, and later ones are
				// neither tried nor initialized.
				if (factoryAndPriority.factory.initialize())
				{
					onInitialize(factoryAndPriority.factory);
					return true;
				}
			}
			// Reached when no factory succeeded or none were loaded; the main factory is cleared,
			// so createAwareness returns null.
			onInitialize(null);
			return false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 9, 204, 
			113, 103, 153, 108, 132, 
			159, 20, 130, 159, 28, 
			99, 247, 52, 239, 80
		})]
		private RootAwarenessControlFactory()
		{
			this._factories = new PriorityQueue();
			// If the extension point is absent, the queue stays empty and initialize returns
			// false.
			IExtensionPoint extensionPoint = Platform.getExtensionRegistry().getExtensionPoint("com.daltedor.sharepoint.sidebar.awareness.AwarenessControlFactory");
			if (extensionPoint != null)
			{
				IExtension[] extensions;
				int num = (extensions = extensionPoint.getExtensions()).Length;
				for (int i = 0; i < num; i++)
				{
					IExtension extension = extensions[i];
					IConfigurationElement configurationElement;
					int priority;
					try
					{
						// Only the first configuration element of each extension is read; an
						// extension with none throws here and is logged and skipped.
						configurationElement = extension.getConfigurationElements()[0];
						priority = 0;
						try
						{
							// A missing or non-numeric priority attribute makes parseInt throw
							// NumberFormatException, which leaves the default of 0.
							priority = Integer.parseInt(configurationElement.getAttribute("priority"));
						}
						catch (NumberFormatException)
						{
						}
					}
					catch (global::System.Exception ex)
					{
						global::System.Exception x = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						Log.log(Level.WARNING, "Error adding resolver extension", x);
						continue;
					}
					try
					{
						// An extension whose class cannot be instantiated or does not cast to the
						// factory interface is logged and left out, and the remaining extensions
						// are still loaded.
						this._factories.add(new RootAwarenessControlFactory.FactoryAndPriority(priority, (global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory)configurationElement.createExecutableExtension("class")));
					}
					catch (global::System.Exception ex2)
					{
						global::System.Exception x2 = ByteCodeHelper.MapException<global::System.Exception>(ex2, ByteCodeHelper.MapFlags.None);
						Log.log(Level.WARNING, "Error adding resolver extension", x2);
					}
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(47)]
		public virtual global::com.daltedor.sharepoint.sidebar.awareness.IAwareness createAwareness(UserInfo userInfo)
		{
			return (this._mainFactory != null) ? this._mainFactory.createAwareness(userInfo) : null;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 106, 130, 
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onInitialize(global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory mainFactory)
		{
			// Compares by identity, so assigning the same factory again changes nothing.
			if ((object)this._mainFactory == mainFactory)
			{
				return;
			}
			this._mainFactory = mainFactory;
		}

		public static global::com.daltedor.sharepoint.sidebar.awareness.RootAwarenessControlFactory instance
		{
			[HideFromJava]
			get
			{
				return RootAwarenessControlFactory._instance;
			}
		}
		
		internal static CallerID getCallerID()
		{
			if ((object)_callerId == null)
			{
				_callerId = new RootAwarenessControlFactory.CallerIdImpl();
			}
			return _callerId;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 138, 66, 154, 235, 
			60
		})]
		static RootAwarenessControlFactory()
		{
			// Log is assigned before _instance is constructed because the constructor logs failed
			// extensions through it.
			global::com.daltedor.sharepoint.sidebar.awareness.RootAwarenessControlFactory.Log = Logger.getLogger(ClassLiteral<global::com.daltedor.sharepoint.sidebar.awareness.RootAwarenessControlFactory>.Value.getName(), getCallerID());
			global::com.daltedor.sharepoint.sidebar.awareness.RootAwarenessControlFactory._instance = new global::com.daltedor.sharepoint.sidebar.awareness.RootAwarenessControlFactory();
		}
		
		[Implements(new string[]
		{
			"java.lang.Comparable"
		})]
		[Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/daltedor/sharepoint/sidebar/awa" +
            "reness/RootAwarenessControlFactory$FactoryAndPriority;" +
            ">;")]
		internal class FactoryAndPriority : global::java.lang.Object, global::java.lang.Comparable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 124, 130, 137, 104, 
				104
			})]
			public FactoryAndPriority(int prirotiy, global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory factory)
			{
				this.priority = prirotiy;
				this.factory = factory;
			}

			[LineNumberTable(82)]
			public virtual int compareTo(RootAwarenessControlFactory.FactoryAndPriority other)
			{
				// Orders ascending by priority: priority 5 against 10 yields -1, so 5 is polled
				// first; equal priorities yield 0, and their relative order in the queue is not
				// fixed.
				return (this.priority > other.priority) ? 1 : ((this.priority < other.priority) ? -1 : 0);
			}
			
			[LineNumberTable(1)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compareTo(object obj)
			{
				return this.compareTo((RootAwarenessControlFactory.FactoryAndPriority)obj);
			}
			
			int IComparable.CompareTo(object obj)
			{
				return this.compareTo(obj);
			}
			
			public global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory factory;
			
			public int priority;
		}
		
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
