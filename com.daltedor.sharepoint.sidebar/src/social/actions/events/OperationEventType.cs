/*
 * Defines a fixed set of three operation-event kinds (attempted, succeeded and failed) as
 * singleton instances of a java.lang.Enum subclass. The static constructor builds each instance
 * once, with its name and ordinal, then records all three in a private array in ordinal order.
 * values() hands out a fresh copy of that array, and valueOf finds an instance by exact name
 * through the Java enum lookup. Several static properties return these same three objects under
 * other names, so reference comparison still sees one object per kind. A nested __Enum repeats the
 * ordinals as a plain .NET enum.
 */
#pragma warning disable 1718
namespace com.daltedor.sharepoint.sidebar.social.actions.events
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/social/actions/events/OperationEventType" +
		";>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Super)]
	[global::System.SerializableAttribute]
	public sealed class OperationEventType : global::java.lang.Enum
	{
		/// <summary>
		/// Assigned once in the static constructor and read by the OperationAttempted, ivp and
		/// ACTION_STARTED properties, so all of them yield this one object.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType operationAttempted;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType operationSucceeded;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType operationFailed;
		
		/// <summary>
		/// Holds every instance in ordinal order. It is never returned directly, so its contents
		/// stay as the static constructor left them.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType[] allValues;
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 141, 98, 113, 113, 241, 60 })]
		static OperationEventType()
		{
			// The ordinals 0, 1 and 2 given here must match each instance's position in allValues
			// and the numeric values in __Enum; changing one without the others puts them out of
			// step.
			com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationAttempted = new com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType("OperationAttempted", 0); 
			com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationSucceeded = new com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType("OperationSucceeded", 1); 
			com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationFailed = new com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType("OperationFailed", 2); 
			// Built only after all three fields are assigned, so the array never holds a null
			// entry.
			com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.allValues = new com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType[]{com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationAttempted, com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationSucceeded, com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationFailed}; 
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(1)]
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType[] values()
		{
			global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType[] source = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.allValues;
			// The copy keeps callers from changing the shared array. For example, setting copy[0]
			// to null leaves allValues[0] still pointing to operationAttempted.
			global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType[] copy = new com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType[source.Length];
			// Copies source.Length elements, which is 3, starting at index 0 in both arrays.
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(source, 0, copy, 0, source.Length);
			return copy;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(3)]
		private OperationEventType(string str, int i)
			: base(str, i)
		{
			// GC.KeepAlive keeps the new instance reachable until the constructor finishes.
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1)]
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType valueOf(string str)
		{
			// The name must match an instance name exactly, such as "OperationFailed". Java's
			// Enum.valueOf throws IllegalArgumentException for a name it does not know and
			// NullPointerException for null.
			return (com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType>.Value, str);
		}
		
		/// <summary>
		/// Returns the stored instance rather than a new one, so reference equality with
		/// operationAttempted holds.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType OperationAttempted
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationAttempted; 
			}
		}
		
		/// <summary>
		/// Gives the same object as operationSucceeded, which COMPLETED also returns.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType OperationSucceeded
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationSucceeded; 
			}
		}
		
		/// <summary>
		/// Gives the same object as operationFailed, which ivr also returns. No other alias for the
		/// failed kind appears here.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType OperationFailed
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.operationFailed; 
			}
		}
		
		/// <summary>
		/// Returns the same object as OperationAttempted and ACTION_STARTED.
		/// </summary>
		internal static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType ivp
		{
			get { return operationAttempted; }
		}

		/// <summary>
		/// Returns the same object as OperationSucceeded and COMPLETED.
		/// </summary>
		internal static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType ivq
		{
			get { return operationSucceeded; }
		}

		/// <summary>
		/// Returns the same object as OperationFailed.
		/// </summary>
		internal static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType ivr
		{
			get { return operationFailed; }
		}

		/// <summary>The operation has finished its work (its results can be read).</summary>
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType COMPLETED => operationSucceeded;

		/// <summary>The operation was started (attempted); same constant as OperationAttempted.</summary>
		public static global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType ACTION_STARTED => operationAttempted;

		/// <summary>
		/// Each member's value equals the ordinal of the instance with the same name, so the
		/// numbers here must follow any change made in the static constructor.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Matches the ordinal 0 passed for operationAttempted, which is the first element of
			/// allValues.
			/// </summary>
			OperationAttempted = 0,
			OperationSucceeded = 1,
			OperationFailed = 2,
			
		}
	}


#pragma warning restore 1718
}
