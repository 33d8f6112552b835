/*
 * Represents five sidebar navigation buttons as a Java-style enum and turns button actions into
 * messages to the host application's window. setEnabled, setVisible and setFocus each send the
 * sidebar's parent handle and the constant's ordinal through
 * WindowsMessageListener.sendMessageToOutlookApp, but setEnabled does so only when
 * JUIUtil.EMBEDDED_WINDOW is set. createButton wraps a constant and its sidebar in a
 * NavigationButtonLabel, whose setEnabled override passes every enable change through the constant
 * before updating the label itself. The static constructor fixes the ordinals and fills the
 * allValues array that values() copies. getImagePrefix builds image-name prefixes from constant
 * names and swaps back and forward in right-to-left layouts.
 */
#pragma warning disable 109
using System;
namespace com.daltedor.sharepoint.sidebar.controls
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/controls/NavigationButtons;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[Serializable]
	public sealed class NavigationButtons : java.lang.Enum
	{
		/// <summary>
		/// The five constants are created once in the static constructor. Outside this class they
		/// are read through the Navigate* properties, or through BACKWARD, FORWARD and HISTORY for
		/// the first three.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons navigateBack;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons navigateForward;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons navigateHistory;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons navigateDown;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons navigateUp;
		/// <summary>
		/// Holds the constants in ordinal order. It is private and values() hands out a new copy,
		/// so changes a caller makes to a returned array never reach this shared one.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons[] allValues;
		/// <summary>
		/// The body is empty. Because the class has an explicit static constructor, the first call
		/// to this or any other static member still runs that constructor and creates the
		/// constants.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void initializeClass()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 129, 67, 104, 127, 18 })]
		public bool setEnabled(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, bool enabled)
		{
			// The host is told only when the sidebar runs inside the embedded window. Otherwise no
			// message is sent and the value just passes through.
			if (global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				{
					// The message carries the parent window handle, the ordinal boxed as a Java
					// Integer and the flag boxed as a Java Boolean. For example, disabling
					// navigateHistory sends the handle, 2 and false.
					global::com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener.sendMessageToOutlookApp("EnableNavigationButton", new object[]{sidebar.getParentHandle(), java.lang.Integer.valueOf(ordinal()), java.lang.Boolean.valueOf(enabled)});
				}
			}
			// Always returns the requested state unchanged, so the label's own enabled state
			// follows the caller's request whether or not a message was sent.
			return enabled;
		}
		
		/// <summary>
		/// BACKWARD, FORWARD and HISTORY are aliases that return the same instances as
		/// navigateBack, navigateForward and navigateHistory. Reference comparisons therefore hold
		/// across both spellings.
		/// </summary>
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons BACKWARD => navigateBack;

		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons FORWARD => navigateForward;

		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons HISTORY => navigateHistory;

		/// <summary>
		/// The constructor is private, so the five instances built in the static constructor are
		/// the only ones. The name and index go to java.lang.Enum, where they become name() and
		/// ordinal().
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		private NavigationButtons(string name, int index) : base(name, index)
		{
			global::System.GC.KeepAlive(this);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 31, 50 })]
		static NavigationButtons()
		{
			// Each constant's ordinal (0 to 4) is sent to the host window as the button id, so
			// this order is part of the message contract. Reordering or inserting a constant
			// changes which button the host enables, shows or focuses.
			navigateBack = new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons("NavigateBack", 0);
			navigateForward = new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons("NavigateForward", 1);
			navigateHistory = new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons("NavigateHistory", 2);
			navigateDown = new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons("NavigateDown", 3);
			navigateUp = new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons("NavigateUp", 4);
			// Must list the constants in the same order as their ordinals, since values() hands
			// out copies of this array.
			allValues = new NavigationButtons[]{navigateBack, navigateForward, navigateHistory, navigateDown, navigateUp};
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 130, 112, 127, 8, 112, 127, 8 })]
		protected internal string getImagePrefix()
		{
			// In right-to-left layouts back and forward swap artwork, so that each arrow points
			// the way the user reads. For example, NavigateBack yields "NavigateForward." here
			// instead of "NavigateBack.".
			if (com.daltedor.utils.Utils.IsRightToLeft() && this == NavigationButtons.navigateBack)
			{
				// Appending a constant to the StringBuilder uses its toString. This type does not
				// override toString, so the result is the name given in the static constructor and
				// not the field name. IsRightToLeft is checked again in each branch.
				return new java.lang.StringBuilder().append(NavigationButtons.navigateForward).append(".").toString();
			}
			else if (com.daltedor.utils.Utils.IsRightToLeft() && this == NavigationButtons.navigateForward)
			{
				return new java.lang.StringBuilder().append(NavigationButtons.navigateBack).append(".").toString();
			}
			// The prefix is the constant's name plus a dot, e.g. "NavigateUp." for navigateUp.
			return new java.lang.StringBuilder().append(this).append(".").toString();
		}

		/// <summary>
		/// Unlike setEnabled, this ignores EMBEDDED_WINDOW and always sends the message. For
		/// example, hiding navigateDown sends the parent handle, 3 and false. Nothing is returned,
		/// and no label state is changed here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 97, 67, 127, 20 })]
		public void setVisible(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, bool visible)
		{
			{
				global::com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener.sendMessageToOutlookApp("ShowNavigationButton", new object[]{sidebar.getParentHandle(), java.lang.Integer.valueOf(ordinal()), java.lang.Boolean.valueOf(visible)});
			}
		}

		/// <summary>
		/// Sends only the parent handle and the ordinal, with no flag. For example, focusing
		/// navigateUp sends the handle and 4. Like setVisible, it sends regardless of
		/// EMBEDDED_WINDOW.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 130, 127, 11 })]
		public void setFocus(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar)
		{
			{
				global::com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener.sendMessageToOutlookApp("SetFocusToNavigationButton", new object[]{sidebar.getParentHandle(), java.lang.Integer.valueOf(ordinal())});
			}
		}

		/// <summary>
		/// Each call builds a new label, and the constant keeps no reference to it, so one constant
		/// can back several labels on different sidebars. The image key passed to the base label is
		/// null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(47)]
		public global::com.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel createButton(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::org.eclipse.swt.widgets.Composite parent)
		{
			// The label keeps both this constant and the sidebar, because every later setEnabled
			// needs the parent handle and the ordinal.
			return new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons.NavigationButtonLabel(this, parent, null, sidebar);
		}

		/// <summary>
		/// Returns a new array of all five constants in ordinal order, from navigateBack at index 0
		/// to navigateUp at index 4. Because allValues is copied on each call, callers may modify
		/// the result freely.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons[] values()
		{
			global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons[] copy = new global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons[allValues.Length];
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(allValues, 0, copy, 0, copy.Length);
			return copy;
		}

		/// <summary>
		/// Matches the name given to the constructor, such as "NavigateUp". It does not match the
		/// field name navigateUp or an alias such as BACKWARD. java.lang.Enum.valueOf throws for an
		/// unknown name and for null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons valueOf(string name)
		{
			return (global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons>.Value, name);
		}
		
		/// <summary>
		/// Each Navigate* property returns the same instance as its field, so callers in either
		/// style compare equal by reference.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons NavigateBack
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return navigateBack;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons NavigateForward
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return navigateForward;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons NavigateHistory
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return navigateHistory;
			}
		}
		
		/// <summary>
		/// Unlike the first three constants, NavigateDown and NavigateUp have no short alias
		/// property such as BACKWARD.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons NavigateDown
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return navigateDown;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons NavigateUp
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return navigateUp;
			}
		}
		
		/// <summary>
		/// A label tied to one constant and one sidebar. Its enable changes are reported to the
		/// host window for that sidebar's parent handle.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "createButton", "(Lcom.daltedor.sharepoint.sidebar.SideBarViewPart;Lorg.eclipse.swt.widgets.Composite;)Lcom.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel;")]
		internal class NavigationButtonLabel : global::com.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel
		{
			/// <summary>
			/// Both fields are set once in the constructor and only read afterwards. setEnabled
			/// needs both of them to reach the right host button.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons button;
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			private global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar;
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void initializeClass()
			{
			}
			
			/// <summary>
			/// In C#, the assignments in this body run only after the base DisablingSupportedLabel
			/// constructor has returned. Until then, button and sidebar are still null.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 240, 110 })]
			internal NavigationButtonLabel(global::com.daltedor.sharepoint.sidebar.controls.NavigationButtons nb, global::org.eclipse.swt.widgets.Composite parent, global::com.daltedor.common.ImageKey imageKey, global::com.daltedor.sharepoint.sidebar.SideBarViewPart sbvp) : base(parent, imageKey)
			{
				
				button = nb;
				sidebar = sbvp;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 129, 67 })]
			public override void setEnabled(bool enabled)
			{
				{
					// The host is notified first, and the base label is then set to the returned
					// value. Calling base.setEnabled directly would leave the host's button out of
					// step.
					base.setEnabled(button.setEnabled(sidebar, enabled));
				}
			}
			
			/// <summary>
			/// Runs DisablingSupportedLabel.ClassInit once, before the first instance or static
			/// member of this class is used.
			/// </summary>
			[global::IKVM.Attributes.HideFromJava]
			static NavigationButtonLabel() => global::com.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel.ClassInit();
		}
		/// <summary>
		/// A plain C# mirror of the constants with numeric values 0 to 4. For example,
		/// (int)__Enum.NavigateDown is 3, which matches navigateDown.ordinal().
		/// </summary>
		[Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Keep in the same order as the ordinals assigned in the static constructor, so each
			/// member's numeric value matches the constant's ordinal.
			/// </summary>
			NavigateBack,
			NavigateForward,
			NavigateHistory,
			NavigateDown,
			NavigateUp
		}
	}
}
