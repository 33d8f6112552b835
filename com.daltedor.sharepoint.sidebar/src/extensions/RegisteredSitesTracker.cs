/*
 * A single-constant Java-style enum serves as a singleton that relays configuration-list changes
 * to registered-sites listeners. Building the one instance creates a listener container,
 * subscribes a change listener to the configuration provider, and adds every listener instantiated
 * from the extension point. When the provider fires the list-changed event, the nested listener
 * reaches the container through a static accessor and calls onSitesChnage on its publisher.
 * Callers register more listeners through the static add methods, which return a handle from the
 * container.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using java.beans;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/RegisteredSitesTracker;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class RegisteredSitesTracker : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the tracker it was created for and filters configuration events by property name;
		/// every other property change is ignored.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Ljava.lang.String;I)V")]
		[Implements(new[]
		{
			"java.beans.PropertyChangeListener"
		})]
		internal class ConfigurationChangeListener : global::java.lang.Object, PropertyChangeListener, EventListener
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 86
			})]
			internal ConfigurationChangeListener(RegisteredSitesTracker rst)
			{
				this.tracker = rst;
			}

			[LineNumberTable(new byte[]
			{
				159, 136, 98, 115, 127, 33
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void propertyChange(PropertyChangeEvent evt)
			{
				// The flag passed on is true only when the event's new value is a Boolean false:
				// Boolean.FALSE gives true, while Boolean.TRUE, null or any non-Boolean value
				// gives false.
				if (global::java.lang.String.instancehelper_equals("EVENT_CONFIGURATIONS_LIST_CHANGED", evt.getPropertyName()))
				{
					((RegisteredSitesListener)((com.daltedor.common.patterns.ListenerContainer) RegisteredSitesTracker
						.getListenerContainer(this.tracker)).getPublisher()).onSitesChnage(
						evt.getNewValue() is global::java.lang.Boolean
						&& !((global::java.lang.Boolean) evt.getNewValue()).booleanValue());
				}
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal RegisteredSitesTracker tracker;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(19)]
		internal static com.daltedor.common.patterns.ListenerContainer.WithInvoker getListenerContainer(RegisteredSitesTracker rst)
		{
			return rst._listener;
		}

		[Signature(
			"(Lcom/daltedor/sharepoint/sidebar/extensions/RegisteredSitesListener;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<Lcom/daltedor/sharepoint/sidebar/extensions/RegisteredSitesListener;>;"
		)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		public static com.daltedor.common.patterns.ListenerContainer.ListenerHandle addRegisteredSitesListener(
			RegisteredSitesListener listener)
		{
			// Same as the two-argument overload, with ListenerInvoker.DirectInvoke as the invoker.
			return RegisteredSitesTracker.addRegisteredSitesListener(
				com.daltedor.common.patterns.ListenerInvoker.DirectInvoke, listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 98, 11, 214, 241, 69, 125, 47, 143
		})]
		private RegisteredSitesTracker(string str, int i) : base(str, i)
		{
			// The container is created before the change listener is registered, because that
			// listener reads it as soon as an event arrives.
			this._listener = new com.daltedor.common.patterns.ListenerContainer.WithInvoker(global::ikvm.@internal.ClassLiteral<RegisteredSitesListener>.Value);
			ExtensionsHelper.getConfigurationProvider()
				.addChangeListener(new RegisteredSitesTracker.ConfigurationChangeListener(this));
			// Listeners contributed through the extension point are added with the single-argument
			// addListener, and their handles are discarded.
			var contributedListeners = (RegisteredSitesListener[])com.daltedor.common.ExtensionPointInstantiator.createInstancesOf(
				global::ikvm.@internal.ClassLiteral<RegisteredSitesListener>.Value);
			foreach (var contributedListener in contributedListeners)
			{
				_listener.addListener(contributedListener);
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RegisteredSitesTracker Instance
		{
		    [HideFromJava] get => RegisteredSitesTracker.instanceValue;
		}

		[Signature(
			"(Lcom/daltedor/common/patterns/ListenerInvoker;Lcom/daltedor/sharepoint/sidebar/extensions/RegisteredSitesListener;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<Lcom/daltedor/sharepoint/sidebar/extensions/RegisteredSitesListener;>;"
		)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(34)]
		public static com.daltedor.common.patterns.ListenerContainer.ListenerHandle addRegisteredSitesListener(
			com.daltedor.common.patterns.ListenerInvoker invoker, RegisteredSitesListener listener)
		{
			// Reading instanceValue triggers the static constructor on first use, so the first
			// registration also builds the instance and runs the extension-point lookup.
			return RegisteredSitesTracker.instanceValue._listener.addListener(invoker, listener);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 98, 17
		})]
		static RegisteredSitesTracker()
		{
			// Ordinal 0 is the only constant; constructing it runs the full setup in the private
			// constructor.
			RegisteredSitesTracker.instanceValue = new RegisteredSitesTracker("Instance", 0);
			RegisteredSitesTracker.allValues = new RegisteredSitesTracker[]
			{
				RegisteredSitesTracker.instanceValue
			};
		}

		[LineNumberTable(1)]
		public static RegisteredSitesTracker[] values()
		{
			// Hands back a copy, so callers cannot replace the single entry in allValues.
			RegisteredSitesTracker[] sourceArray = RegisteredSitesTracker.allValues;
			var arr = new RegisteredSitesTracker[sourceArray.Length];
			ByteCodeHelper.arraycopy_fast(sourceArray, 0, arr, 0, sourceArray.Length);
			return arr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static RegisteredSitesTracker valueOf(string name)
		{
			// Only the name "Instance" matches; any other name makes Java's Enum.valueOf throw
			// IllegalArgumentException.
			return (RegisteredSitesTracker) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<RegisteredSitesTracker>.Value, name);
		}

		[Signature("Lcom/daltedor/common/patterns/ListenerContainer$WithInvoker<Lcom/daltedor/sharepoint/sidebar/extensions/RegisteredSitesListener;>;" )]
		private com.daltedor.common.patterns.ListenerContainer.WithInvoker _listener;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RegisteredSitesTracker instanceValue;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static RegisteredSitesTracker[] allValues;

		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			Instance
		}
	}
}
