/*
 * Collects resource providers that plugins contribute through the Eclipse extension registry under
 * a fixed extension point id, keeps only the enabled ones, and orders them by priority. A single
 * lazily created instance builds this list once, in its private constructor. Callers reach that
 * instance through instance() and then either look up one provider by server type or take all of
 * them as an array. The nested comparator supplies the ascending priority order, so a lookup by
 * server type returns the matching provider with the lowest priority value first. A provider that
 * fails to be created is logged as a warning and skipped, and the remaining providers still load.
 */
namespace com.daltedor.sharepoint.sidebar
{
	#region Imports

	using System;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;

	using Console = System.Console;

	#endregion

	public sealed class ResourceHelper : java.lang.Object
	{
		/// <summary>
		/// Logger named after this class. It is assigned in the static constructor, so it is
		/// already set when the instance constructor logs.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.logging.Logger Log;
		/// <summary>
		/// Holds the one instance that instance() hands out; it is null until the first call.
		/// </summary>
		private static ResourceHelper _singleton;

		/// <summary>
		/// Holds the enabled providers, sorted ascending by priority. In this class the list is
		/// changed only inside the constructor and is only read afterwards.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/IResourceProvider;>;")]
		private java.util.List _resourceProviders;

		[LineNumberTable(new byte[] { 159, 136, 130, 137, 140, 113, 103, 121, 140, 159, 21, 99, 247, 58, 239, 75, 110, 99, 116, 8, 170, 178 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ResourceHelper()
		{
			_resourceProviders = new java.util.ArrayList();
			// The registry returns null when no extension point has this id. In that case the list
			// stays empty and the sort at the end has nothing to order.
			org.eclipse.core.runtime.IExtensionPoint extensionPoint = org.eclipse.core.runtime.Platform.getExtensionRegistry().getExtensionPoint("com.daltedor.sharepoint.sidebar.resourceProvider");
			org.eclipse.core.runtime.IExtension[] extensions;
			int count;
			int index;
			org.eclipse.core.runtime.IExtension extension;
			org.eclipse.core.runtime.IConfigurationElement element;
			if ((object)extensionPoint != null)
			{
				count = (extensions = extensionPoint.getExtensions()).Length;
				for (index = 0; index < count; index++)
				{
					extension = extensions[index];
					// Only the first configuration element of each extension is read, and its
					// "class" attribute names the type to instantiate.
					element = extension.getConfigurationElements()[0];
					try
					{
						// A CoreException from creating the object is caught below, so one broken
						// contribution does not stop the later ones from loading.
						_resourceProviders.add((com.daltedor.sharepoint.sidebar.extensions.IResourceProvider)element.createExecutableExtension("class"));
					}
					catch (org.eclipse.core.runtime.CoreException ex)
					{
						// Converts the exception to its Java form so the logger can take it as the
						// throwable.
						var mapped = IKVM.Runtime.ByteCodeHelper.MapException<org.eclipse.core.runtime.CoreException>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
						Log.log(java.util.logging.Level.WARNING, "Error creating resource providers from extensions", mapped);
					}
				}
			}
			// Filtering goes through the iterator's remove, so entries can be dropped while the
			// list is being walked.
			java.util.Iterator iterator = _resourceProviders.iterator();
			while (iterator.hasNext())
			{
				if (!((com.daltedor.sharepoint.sidebar.extensions.IResourceProvider)iterator.next()).isEnabled())
				{
					iterator.remove();
				}
			}
			// Sorting happens after filtering, so disabled providers play no part. For example,
			// priorities 5, 1, 3 end up ordered 1, 3, 5.
			java.util.Collections.sort(_resourceProviders, new ResourceHelper.ProviderPriorityComparator(this));
		}

		/// <summary> Get the provider that has type of the server </summary>		
		[LineNumberTable(new byte[] { 159, 129, 130, 123, 106, 3, 169 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public com.daltedor.sharepoint.sidebar.extensions.IResourceProvider getEnabledProvider(string serverType)
		{
			// Walks the list in priority order and returns the first provider whose isServerType
			// accepts the type. If providers with priorities 1 and 3 both match, the priority 1
			// provider is returned. Returns null when none match, including when the list is
			// empty.
			java.util.Iterator iterator = _resourceProviders.iterator();
			while (iterator.hasNext())
			{
				com.daltedor.sharepoint.sidebar.extensions.IResourceProvider provider = (com.daltedor.sharepoint.sidebar.extensions.IResourceProvider)iterator.next();
				if (provider.isServerType(serverType))
				{
					return provider;
				}
			}
			return null;
		}

		/// <summary> Get all the enabled resource providers</summary>		
		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public com.daltedor.sharepoint.sidebar.extensions.IResourceProvider[] getEnabledProviders()
		{
			// Builds a new array sized to the list, in the same priority order. It is empty when
			// no provider is enabled.
			return (com.daltedor.sharepoint.sidebar.extensions.IResourceProvider[])_resourceProviders.toArray(new com.daltedor.sharepoint.sidebar.extensions.IResourceProvider[_resourceProviders.size()]);
		}

		/// <summary> Create an instance of this class if needed </summary>
		/// <returns>  A single instance of the ResourceHelper </returns>
		[LineNumberTable(new byte[] { 159, 126, 162, 104, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ResourceHelper instance()
		{
			// The first call builds the provider list; later calls return the same object, so the
			// registry is read only once.
			if ((object)_singleton == null)
			{
				_singleton = new ResourceHelper();
			}
			return _singleton;
		}


		[LineNumberTable(new byte[] { 159, 137, 98, 26 })]
		static ResourceHelper()
		{
			// The logger is named by the class's full name and created with this class's caller
			// id.
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ResourceHelper>.Value.getName(), getCallerId());
		}


		/// <summary>
		/// An empty subclass whose only use is as the caller identity passed to the logger.
		/// </summary>
		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		[Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/daltedor/sharepoint/sidebar/extensions/IResourceProvider;>;")]
		[EnclosingMethod(null, "<init>", "()V")]
		internal class ProviderPriorityComparator : java.lang.Object, java.util.Comparator 
		{
			/// <summary>
			/// Refers to the ResourceHelper that created this comparator; compare does not use it.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ResourceHelper outer;


			[LineNumberTable(49)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual  int  compare(com.daltedor.sharepoint.sidebar.extensions.IResourceProvider r1, com.daltedor.sharepoint.sidebar.extensions.IResourceProvider r2)
			{
				// The result is negative when r1 has the lower priority value, so lower values
				// sort first. For example, priorities 2 and 7 give -5, which places r1 before r2.
				return r1.getPriority() - r2.getPriority();
			}


			[LineNumberTable(new byte[] { 159, 142, 98, 232, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ProviderPriorityComparator(ResourceHelper rh)
			{
				outer = rh;
			}


			[LineNumberTable(1)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			 [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			public virtual  int  compare(object obj1, object obj2)
			{
				// This is the untyped entry point that the sort calls. It casts both arguments and
				// passes them to the typed compare.
				return compare((com.daltedor.sharepoint.sidebar.extensions.IResourceProvider)obj1, (com.daltedor.sharepoint.sidebar.extensions.IResourceProvider)obj2);
			}


            /// <summary>
            /// The default Comparator methods are forwarded to shared helpers that build
            /// comparators derived from this priority order.
            /// </summary>
            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.Comparator other) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, other);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator reversed() => java.util.Comparator.__n0fc25931f46fc65a052dbe47((java.util.Comparator)this);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, keyExtractor, keyComparator);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, keyExtractor);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor) => java.util.Comparator.__nb04b953c84fde04b7646fdaf((java.util.Comparator)this, keyExtractor);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor) => java.util.Comparator.__na9863834c1fecd6e3862a9ac((java.util.Comparator)this, keyExtractor);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor) => java.util.Comparator.__nf585929e0bbd59de4c59f838((java.util.Comparator)this, keyExtractor);
			/// <summary>
			/// Equality falls back to object identity.
			/// </summary>
			bool java.util.Comparator.equals(object obj) => java.lang.Object.instancehelper_equals(this, obj);
		}


		/// <summary>
		/// The body is empty. Calling it makes the static constructor run, which sets Log.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void triggerStaticInitializer()
		{
		}


		[System.Runtime.CompilerServices.SpecialName]
		private static ikvm.@internal.CallerID callerId;
		/// <summary>
		/// Creates the caller id on the first request and reuses it afterwards. The static
		/// constructor calls this to get the id for the logger.
		/// </summary>
		internal static ikvm.@internal.CallerID getCallerId()
		{
			if ((object)callerId == null) callerId = new ResourceHelper.CallerIdImpl();
			return callerId;
		}
	}
}
