/*
 * Turns awareness status changes into profile action updates. An AwarenessAction keeps the
 * awareness service it was built with. Its addListener wraps the caller's
 * ProfileActionEventListener in an AwarenessListenerAdapter, registers that adapter with the
 * service and returns whatever handle the service gives back. When the service calls changed on
 * the adapter, the adapter tells the wrapped listener which action changed and drops the status
 * details.
 */
namespace com.daltedor.sharepoint.sidebar.social.actions
{
	using global::com.daltedor.common;
	using global::com.daltedor.sharepoint.sidebar;
	using global::com.daltedor.sharepoint.sidebar.awareness;
	using global::org.eclipse.ui.services;

	/// <summary>
	/// Subclasses still have to supply run(), which ProfileAction leaves abstract.
	/// </summary>
	public abstract class AwarenessAction : global::com.daltedor.sharepoint.sidebar.social.actions.ProfileAction
	{
		/// <summary>
		/// Source of awareness events; every listener passed to addListener is registered here
		/// inside an adapter.
		/// </summary>
		private global::com.daltedor.sharepoint.sidebar.awareness.IAwareness _awareness;

		/// <summary>
		/// Passes a null action link to the base class, so getActionLink returns null, and the
		/// chained ProfileAction constructor leaves the hover image null as well.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 110, 104 })]
		public AwarenessAction(global::com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness, global::com.daltedor.common.ImageKey image, string text, string tooltip)
            : base(image, text, tooltip, null) {
			this._awareness = awareness;
		}

		/// <summary>
		/// The sidebar goes to the adapter's base class rather than to the service, and the
		/// returned handle is the service's own, not one made here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override global::org.eclipse.ui.services.IDisposable addListener(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.sharepoint.sidebar.social.actions.ProfileActionEventListener listener) {
			return this._awareness.addAwarenessListeners(new global::com.daltedor.sharepoint.sidebar.social.actions.AwarenessAction.AwarenessListenerAdapter(this, sidebar, listener));
		}

		/// <summary>
		/// Equality and hash code rest only on the wrapped listener and ignore the outer action and
		/// the sidebar, so two adapters around the same listener compare equal even when built for
		/// different actions.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class AwarenessListenerAdapter : global::com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener.Adapter
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
			private global::com.daltedor.sharepoint.sidebar.social.actions.ProfileActionEventListener _listener;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 162, 104, 106, 104 })]
			public AwarenessListenerAdapter(global::com.daltedor.sharepoint.sidebar.social.actions.AwarenessAction aa, global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.sharepoint.sidebar.social.actions.ProfileActionEventListener listener)
                : base(sidebar)
            {
				this.outer = aa;
				this._listener = listener;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 130, 105, 60 })]
			public override bool Equals(object obj) {
				// The type check runs first, so a null or foreign obj returns false before the
				// cast is reached.
				if (obj is global::com.daltedor.sharepoint.sidebar.social.actions.AwarenessAction.AwarenessListenerAdapter && global::java.lang.Object.instancehelper_equals(this._listener, ((global::com.daltedor.sharepoint.sidebar.social.actions.AwarenessAction.AwarenessListenerAdapter)obj)._listener))
					return true;
				return false;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(44)]
			public override int GetHashCode() {
				return global::java.lang.Object.instancehelper_hashCode(this._listener);
			}

			/// <summary>
			/// All four arguments are ignored; the listener receives only the outer action as the
			/// thing that changed.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 98, 116 })]
			public override void changed(object criteria, string status, string statusMessage, global::org.eclipse.swt.graphics.Image image) {
				this._listener.actionChanged(this.outer);
			}

			/// <summary>
			/// Set in the constructor to the action that created this adapter; it is what changed
			/// reports to the listener.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.social.actions.AwarenessAction outer;
		}
	}
}
