/*
 * Turns the contributions registered under an Eclipse extension point into live objects, using the
 * extension-point id as the key and defaulting it to the name of the requested class.
 * createInstancesOf always builds fresh instances from the registry. getInstancesOf and
 * getProxyForInstancesOf cache their results in one shared map guarded by a single lock, and the
 * first stored value for a key wins. getSingleInstance narrows the cached array to exactly one
 * object, and the container and proxy methods put every created instance into a ListenerContainer.
 */
namespace com.daltedor.common
{
	public class ExtensionPointInstantiator : java.lang.Object
	{

		/// <summary>
		/// Logger named after this class; used for failures and for keys that do not resolve to
		/// exactly one instance.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.logging.Logger Log;


		/// <summary>
		/// Guards every read and write of _sharedInstances, which is a plain HashMap with no
		/// locking of its own.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static object _lock;


		/// <summary>
		/// Cache shared by getInstancesOf and getProxyForInstancesOf; it maps an extension-point id
		/// to its instance array, or an id ending in "$Proxy" to a publisher object.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		private static global::java.util.Map _sharedInstances;

		/// <summary>
		/// The body is empty, but the class declares a static constructor, so calling this first
		/// guarantees that Log, _lock and _sharedInstances are set.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureInitialized()
		{
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		/// <summary>
		/// Resolves the key through the cached getInstancesOf, so repeated calls return the same
		/// object. For example, zero registered contributions, or two, log the count and then the
		/// class name of each instance, and the method returns null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Ljava/lang/String;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 105, 105, 127, 15, 111, 60, 137, 131 })]
		public static object getSingleInstance(global::java.lang.Class cls, string key)
		{
			object[] array = ExtensionPointInstantiator.getInstancesOf(cls, key);
			if (array.Length != 1)
			{
				ExtensionPointInstantiator.Log.log(global::java.util.logging.Level.FINE, JTextUtil.format("{0} instances created for singleton extension point \'{1}\'. The following types were registered:", new object[]
						{
							global::java.lang.Integer.valueOf(array.Length),
							key
						}));
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					object instance = array[i];
					ExtensionPointInstantiator.Log.log(global::java.util.logging.Level.SEVERE, global::java.lang.Object.instancehelper_getClass(instance).getName());
				}
				// Null is the only signal a caller gets for "none or ambiguous", so callers must
				// check for it.
				return null;
			}
			return array[0];
		}

		/// <summary>
		/// The cached array for the key is read under the lock. On a miss, instances are built
		/// outside the lock, so slow extension creation does not block other keys. If two threads
		/// miss at the same time, both build arrays, and updateSharedInstances hands both threads
		/// whichever array was stored first.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Ljava/lang/String;)[TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 162, 104, 109, 50, 182, 100, 116 })]
		public static object[] getInstancesOf(global::java.lang.Class cls, string key)
		{
			object[] array = null;
			lock (ExtensionPointInstantiator._lock)
                {
					array = (object[]) ExtensionPointInstantiator._sharedInstances.get((object)key);
				}
			// A cached empty array is not null, so a key with no contributions is looked up in the
			// registry only once.
			if (array == null)
			{
				array = (object[])ExtensionPointInstantiator.updateSharedInstances(key, ExtensionPointInstantiator.createInstancesOf(cls, key));
			}
			return array;
		}

		/// <summary>
		/// Uncached: each call creates new objects from the "class" attribute of every
		/// configuration element of every extension of the point.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Ljava/lang/String;)[TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 162, 103, 103, 105, 127, 6, 157, 101, 159, 15,
		99, 116, 255, 8, 57, 48, 240, 76 })]
		public static object[] createInstancesOf(global::java.lang.Class cls, string key)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::org.eclipse.core.runtime.IExtensionRegistry extensionRegistry = global::org.eclipse.core.runtime.Platform.getExtensionRegistry();
			global::org.eclipse.core.runtime.IExtensionPoint extensionPoint = extensionRegistry.getExtensionPoint(key);
			// An unknown extension-point id yields no extensions and therefore an empty array
			// rather than an error.
			global::org.eclipse.core.runtime.IExtension[] extensions = (extensionPoint != null) ? extensionPoint.getExtensions() : new global::org.eclipse.core.runtime.IExtension[0];
			int count = extensions.Length;
			for (int i = 0; i < count; i++)
			{
				global::org.eclipse.core.runtime.IExtension extension = extensions[i];
				global::org.eclipse.core.runtime.IConfigurationElement[] configurationElements = extension.getConfigurationElements();
				int elementCount = configurationElements.Length;
				for (int j = 0; j < elementCount; j++)
				{
					global::org.eclipse.core.runtime.IConfigurationElement element = configurationElements[j];
					try
					{
						// Null elements are skipped silently. An element whose creation throws is
						// logged and skipped, so one bad contribution does not stop the others.
						if (element != null)
						{
							arrayList.add(element.createExecutableExtension("class"));
						}
					}
					catch (global::System.Exception ex)
					{
						global::System.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException <global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						// The "class" attribute is read only to name the failed type in the log,
						// and nullToEmpty keeps the message readable when the attribute is
						// missing.
						string str = JTextUtil.nullToEmpty(element.getAttribute("class"));
						ExtensionPointInstantiator.Log.log(global::java.util.logging.Level.SEVERE, JTextUtil.format("Could not create instance of \'{0}\'.", new object[]
						{
							str
						}), mapped);
					}
				}
			}
			// The array is allocated with cls as its element type and with exactly the list's
			// size, so callers can cast it to T[]. By Java array rules, an instance that is not a
			// cls causes toArray to fail with an ArrayStoreException.
			return arrayList.toArray((object[])global::java.lang.reflect.Array.newInstance(cls, arrayList.size()));
		}

		/// <summary>
		/// Put-if-absent under the lock. If the key already holds a value, res is discarded and
		/// that stored value is returned, so every caller of a key ends up with the same object.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;TT;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 66, 109, 110, 144, 238, 60, 246, 70 })]
		internal static object updateSharedInstances(string key, object res)
		{
			lock (ExtensionPointInstantiator._lock)
			{
				if (ExtensionPointInstantiator._sharedInstances.containsKey((object)key))
				{
					res = ExtensionPointInstantiator._sharedInstances.get(key);
				}
				else
				{
					ExtensionPointInstantiator._sharedInstances.put(key, res);
				}
			}
			return res;
		}

		/// <summary>
		/// Uses the class name as the extension-point id; each call builds a new container and new
		/// instances, with no caching.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Ljava/util/logging/Logger;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(115)]
		public static object createProxyForInstancesOf(global::java.lang.Class cls, global::java.util.logging.Logger logger)
		{
			return ExtensionPointInstantiator.createProxyForInstancesOf(cls, cls.getName(), logger);
		}

		/// <summary>
		/// Returns the publisher of a freshly filled container; the instances are not the ones
		/// cached by getInstancesOf.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Ljava/lang/String;Ljava/util/logging/Logger;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(133)]
		public static object createProxyForInstancesOf(global::java.lang.Class cls, string key, global::java.util.logging.Logger logger)
		{
			return global::com.daltedor.common.ExtensionPointInstantiator.createContainerForInstancesOf(cls, key, logger).getPublisher();
		}

		/// <summary>
		/// The container is typed by cls and has no invoker passed in. Every object created by
		/// createInstancesOf is added as a listener, in registry order.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;Ljava/lang/String;Ljava/util/logging/Logger;)Lcom/daltedor/common/patterns/ListenerContainer<TT;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 98, 106, 117, 42, 137 })]
		public static global::com.daltedor.common.patterns.ListenerContainer createContainerForInstancesOf(global::java.lang.Class cls, string key, global::java.util.logging.Logger logger)
		{
			global::com.daltedor.common.patterns.ListenerContainer listenerContainer = new global::com.daltedor.common.patterns.ListenerContainer(cls, (global::com.daltedor.common.patterns.ListenerInvoker)null, logger);
			object[] array = global::com.daltedor.common.ExtensionPointInstantiator.createInstancesOf(cls, key);
			int count = array.Length;
			for (int i = 0; i < count; i++)
			{
				object eventListener = array[i];
				listenerContainer.addListener(eventListener);
			}
			return listenerContainer;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(25)]
		public ExtensionPointInstantiator()
		{
		}

		/// <summary>
		/// These single-argument overloads all use cls.getName() as the extension-point id, so a
		/// class "a.B" looks up the point "a.B".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(34)]
		public static object getSingleInstance(global::java.lang.Class cls)
		{
			return global::com.daltedor.common.ExtensionPointInstantiator.getSingleInstance(cls, cls.getName());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)[TT;")]
		[global::IKVM.Attributes.LineNumberTable(51)]
		public static object[] getInstancesOf(global::java.lang.Class cls)
		{
			return global::com.daltedor.common.ExtensionPointInstantiator.getInstancesOf(cls, cls.getName());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)[TT;")]
		[global::IKVM.Attributes.LineNumberTable(78)]
		public static object[] createInstancesOf(global::java.lang.Class cls)
		{
			return global::com.daltedor.common.ExtensionPointInstantiator.createInstancesOf(cls, cls.getName());
		}

		/// <summary>
		/// Cached counterpart of createProxyForInstancesOf that follows the same check, create,
		/// then update steps as getInstancesOf and uses this class's own logger.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 162, 127, 2, 99, 109, 45, 182, 100, 115 })]
		public static object getProxyForInstancesOf(global::java.lang.Class cls)
		{
			// The suffix keeps the proxy apart from the instance array in the shared map; for
			// class "a.B" the proxy is stored under "a.B$Proxy" and the array under "a.B".
			string proxyKey = new global::java.lang.StringBuilder().append(cls.getName()).append("$Proxy").toString();
			object proxy = null;
			lock (ExtensionPointInstantiator._lock)
			{
				proxy = ExtensionPointInstantiator._sharedInstances.get(proxyKey);
			}
			if (proxy == null)
			{
				proxy = global::com.daltedor.common.ExtensionPointInstantiator.updateSharedInstances(proxyKey, global::com.daltedor.common.ExtensionPointInstantiator.createProxyForInstancesOf(cls, ExtensionPointInstantiator.Log));
			}
			return proxy;
		}

		/// <summary>
		/// Uses the class name as the id and this class's logger; like the three-argument form, it
		/// creates new instances on every call.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)Lcom/daltedor/common/patterns/ListenerContainer<TT;>;")]
		[global::IKVM.Attributes.LineNumberTable(120)]
		public static global::com.daltedor.common.patterns.ListenerContainer createContainerForInstancesOf(global::java.lang.Class cls)
		{
			return global::com.daltedor.common.ExtensionPointInstantiator.createContainerForInstancesOf(cls, cls.getName(), ExtensionPointInstantiator.Log);
		}

		/// <summary>
		/// Runs before any static member is used. The lock and map must exist before any cache
		/// access, and the logger needs the caller id created by GetCallerId.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 154, 107, 235, 59 })]
		static ExtensionPointInstantiator()
		{
			ExtensionPointInstantiator.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<ExtensionPointInstantiator>.Value.getName(), ExtensionPointInstantiator.GetCallerId());
			ExtensionPointInstantiator._lock = new global::java.lang.Object();
			ExtensionPointInstantiator._sharedInstances = new global::java.util.HashMap();
		}

		/// <summary>
		/// Creates the CallerIdImpl the first time it is needed and stores it in callerId, so later
		/// calls reuse the same object.
		/// </summary>
		internal static global::ikvm.@internal.CallerID GetCallerId()
		{
			global::ikvm.@internal.CallerID result;
			if ((result = global::com.daltedor.common.ExtensionPointInstantiator.callerId) == null)
			{
				result = (global::com.daltedor.common.ExtensionPointInstantiator.callerId = new global::com.daltedor.common.ExtensionPointInstantiator.CallerIdImpl());
			}
			return result;
		}

		/// <summary>
		/// Empty subclass whose only role is to give GetCallerId a concrete instance to create.
		/// </summary>
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
