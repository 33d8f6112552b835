/*
 * Declares three things: the provider that builds profile actions for a user selection, the
 * ActionType enumeration naming where actions are placed, and the IProfileActions contract that a
 * provider's result must meet. ActionType follows the Java enum pattern on java.lang.Enum. Its
 * four shared instances are created once in the static constructor, values() hands out copies of
 * their array, and valueOf looks them up by name. A hidden .NET enum mirrors their ordinals.
 */
namespace com.daltedor.sharepoint.sidebar.social.actions
{
	using global::com.daltedor.sharepoint.sidebar.controls;
	using global::com.daltedor.sharepoint.sidebar.extensions;
	using global::Obvaro.SDK.Social.Internal;
	using global::ikvm.@internal;
	using global::ikvm.runtime;
	using global::System;
	using global::IKVM.Attributes;
	using global::IKVM.Runtime;
	using global::java.io;
	using global::java.lang;
	using global::java.util;
	using global::org.eclipse.swt.widgets;

	public interface IProfileActionsProvider
	{
		/// <summary>
		/// Returns the object whose provideActions, hasMenuActions and getSequence describe the
		/// actions for this selection.
		/// </summary>
		global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.IProfileActions createProfileActions(global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo usi);

		/// <summary>
		/// Each constant is a single shared instance, so reference comparison works as well as
		/// Equals, and the private constructor keeps the set at exactly four.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/social/actions/IProfileActionsProvider$ActionType;>;")]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		public sealed class ActionType : global::java.lang.Enum
		{
			/// <summary>
			/// Backing field for Toolbar, ordinal 0; the next three fields hold Menu (1),
			/// ExtendedProfilesMenu (2) and DrillDown (3).
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType _toolbar;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType _menu;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType _extendedProfilesMenu;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType _drillDown;

			/// <summary>
			/// All four constants in ordinal order; values() copies this array and never returns it
			/// directly.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			private static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType[] _values;

			/// <summary>
			/// Builds a new array of the same length each call, so a caller that writes into the
			/// result, for example setting element 0 to null, leaves Toolbar and every later
			/// values() result intact.
			/// </summary>
			[LineNumberTable(1)]
			public static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType[] values() {
				global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType[] copy = new global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType[global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._values.Length];
				global::System.Array.Copy(global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._values, copy, copy.Length);
				return copy;
			}

			/// <summary>
			/// Private, so no instances exist beyond the four created in the static constructor;
			/// str becomes the name and i the ordinal.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(14)]
			private ActionType(string str, int i)
                : base(str, i)
            {
			}

			/// <summary>
			/// The four constants must be assigned before _values is built, because building the
			/// array first would fill it with nulls.
			/// </summary>
			[LineNumberTable(14)]
			static ActionType() {
				global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._toolbar = new global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType("Toolbar", 0);
				global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._menu = new global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType("Menu", 1);
				global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._extendedProfilesMenu = new global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType("ExtendedProfilesMenu", 2);
				global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._drillDown = new global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType("DrillDown", 3);
				global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._values = new global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType[]
				{
					global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._toolbar,
					global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._menu,
					global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._extendedProfilesMenu,
					global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._drillDown
				};
			}

			/// <summary>
			/// Matches str against the constant names exactly as written, so "Menu" gives Menu,
			/// while "menu" or an unknown name makes java.lang.Enum.valueOf throw
			/// IllegalArgumentException.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(1)]
			public static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType valueOf(string str) {
				return (global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType>.Value, str);
			}

			/// <summary>
			/// Each of these properties returns the shared instance from its backing field and
			/// never creates a new object.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType Toolbar {
				[global::IKVM.Attributes.HideFromJava]
				get { return global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._toolbar; }
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType Menu {
				[global::IKVM.Attributes.HideFromJava]
				get { return global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._menu; }
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType ExtendedProfilesMenu {
				[global::IKVM.Attributes.HideFromJava]
				get { return global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._extendedProfilesMenu; }
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType DrillDown {
				[global::IKVM.Attributes.HideFromJava]
				get { return global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType._drillDown; }
			}

			/// <summary>
			/// Same names in the same order as the constructor ordinals, so __Enum.DrillDown has
			/// value 3, matching the ordinal of DrillDown.
			/// </summary>
			[global::System.Serializable]
			[global::IKVM.Attributes.HideFromJava]
			public enum __Enum : int
			{
				Toolbar,
				Menu,
				ExtendedProfilesMenu,
				DrillDown
			}
		}

		/// <summary>
		/// Result of createProfileActions for one user selection.
		/// </summary>
		public interface IProfileActions
		{
			/// <summary>
			/// The list is declared to hold IProfileAction elements. The method returns nothing, so
			/// its effect comes only through its arguments (control, list, action type, selection,
			/// shell and profile card) or through other state.
			/// </summary>
			[global::IKVM.Attributes.Signature("(LObvaro/SDK/Social/Internal/IActionsControl;Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/social/actions/IProfileAction;>;Lcom/daltedor/sharepoint/sidebar/social/actions/IProfileActionsProvider$ActionType;Lcom/daltedor/sharepoint/sidebar/extensions/UserSelectionInfo;Lorg/eclipse/swt/widgets/Shell;Lcom/daltedor/sharepoint/sidebar/controls/BaseProfileCard;)V")]
			void provideActions(global::Obvaro.SDK.Social.Internal.IActionsControl iac, global::java.util.List l, global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType ipapat, global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo usi, global::org.eclipse.swt.widgets.Shell s, global::com.daltedor.sharepoint.sidebar.controls.BaseProfileCard bpc);

			bool hasMenuActions();

			/// <summary>
			/// Takes an ActionType, so one set of actions can report a different sequence number
			/// for each placement, such as Toolbar or Menu.
			/// </summary>
			int getSequence(global::com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.ActionType ipapat);
		}
	}
}
