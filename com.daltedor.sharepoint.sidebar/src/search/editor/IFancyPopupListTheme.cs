/*
 * Declares the theme contract that the search editor's popup list uses to look up colours, plus
 * two Java-style enum classes that name the colour slots and font slots a theme serves. A theme
 * implementation maps a Colors constant to an SWT Color through getColor, and list items such as
 * field and operator entries pick the constant that matches their kind. Each enum creates its
 * constants once in a static constructor and keeps them in a private array in ordinal order. It
 * exposes them through static properties, values() and valueOf(), as java.lang.Enum does. The IKVM
 * attributes carry the Java modifiers and generic signature of each type and member.
 */
using System;

using org.eclipse.swt.graphics;
using ikvm.@internal;
using Modifiers = global::IKVM.Attributes.Modifiers;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
    /// <summary>
    /// Implemented by each theme. The shown list items receive an instance in their getColor(theme)
    /// method and ask it for the slot that fits their kind.
    /// </summary>
    public interface IFancyPopupListTheme
    {
        /// <summary>
        /// Returns the colour for the given slot. In the shown code, field items call it with
        /// FieldInList and operator items call it with OperatorInList.
        /// </summary>
        Color getColor(Colors ifpltc);

        /// <summary>
        /// Colour slots a theme must answer, built the way a Java enum is: a sealed subclass of
        /// java.lang.Enum with one static instance per constant. The attributes above record it for
        /// Java as a public static final nested enum whose generic signature is Enum&lt;Colors&gt;.
        /// </summary>
        [Serializable]
        [global::IKVM.Attributes.InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/search/editor/IFancyPopupListTheme$Colors;>;")]
        [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class Colors : java.lang.Enum
        {
            /// <summary>
            /// Each property returns the instance created in the static constructor. C# runs that
            /// constructor before the first access to any static member, so callers never see null
            /// here.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors EditorWaterMark { get { return editorWaterMark; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors EditorBackground { get { return editorBackground; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors PopupListBackground { get { return popupListBackground; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors SelectionGradientEdges { get { return selectionGradientEdges; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors SelectionGradientMiddle { get { return selectionGradientMiddle; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors SelectionBorder { get { return selectionBorder; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors SelectionText { get { return selectionText; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors HoverGradientEdeges { get { return hoverGradientEdeges; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors HoverGradientMiddle { get { return hoverGradientMiddle; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors HoverBorder { get { return hoverBorder; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors HoverText { get { return hoverText; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors TitleGradientEdeges { get { return titleGradientEdeges; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors TitleText { get { return titleText; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors TextInEditor { get { return textInEditor; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors TextInList { get { return textInList; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors OperatorInList { get { return operatorInList; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors OperatorInEditor { get { return operatorInEditor; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors FieldInList { get { return fieldInList; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors FieldInEditor { get { return fieldInEditor; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors ValueInList { get { return valueInList; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Colors ValueInEditor { get { return valueInEditor; } }
            /// <summary>
            /// The backing fields are internal in C#, but the Modifiers attribute presents each one
            /// to Java code as a public static final enum constant. They stay null only until the
            /// static constructor assigns them.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors editorWaterMark;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors editorBackground;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors popupListBackground;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors selectionGradientEdges;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors selectionGradientMiddle;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors selectionBorder;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors selectionText;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors hoverGradientEdeges;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors hoverGradientMiddle;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors hoverBorder;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors hoverText;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors titleGradientEdeges;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors titleText;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors textInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors textInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors operatorInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors operatorInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors fieldInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors fieldInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors valueInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Colors valueInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static Colors[] allValues;
            /// <summary>
            /// An int-backed .NET enum that mirrors the constants and is hidden from Java by
            /// HideFromJava. Each member's number equals the ordinal given to the same-named
            /// instance in the static constructor. Adding, removing or reordering a constant
            /// therefore means updating this enum, the static constructor and allValues together.
            /// </summary>
            [Serializable]
            [global::IKVM.Attributes.HideFromJava]
            public enum __Enum : int
            {
                EditorWaterMark = 0,
                EditorBackground = 1,
                PopupListBackground = 2,
                SelectionGradientEdges = 3,
                SelectionGradientMiddle = 4,
                SelectionBorder = 5,
                SelectionText = 6,
                HoverGradientEdeges = 7,
                HoverGradientMiddle = 8,
                HoverBorder = 9,
                HoverText = 10,
                TitleGradientEdeges = 11,
                TitleText = 12,
                TextInEditor = 13,
                TextInList = 14,
                OperatorInList = 15,
                OperatorInEditor = 16,
                FieldInList = 17,
                FieldInEditor = 18,
                ValueInList = 19,
                ValueInEditor = 20,
            }

            /// <summary>
            /// Creates all 21 constants in declaration order, giving each its name and ordinal,
            /// then fills allValues in the same order. Example: SelectionBorder gets ordinal 5,
            /// which matches __Enum.SelectionBorder = 5, and it sits at allValues[5].
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 98, 145, 113, 145, 113, 113, 113, 145, 113, 113, 114, 146, 114, 146, 114, 146, 114, 146, 114, 146, 114, 242, 34 })]
            static Colors()
            {
                // The string passed here becomes the constant's name(), and it is what valueOf
                // matches against, so it must equal the property's spelling.
                editorWaterMark = new Colors("EditorWaterMark", 0);
                editorBackground = new Colors("EditorBackground", 1);
                popupListBackground = new Colors("PopupListBackground", 2);
                selectionGradientEdges = new Colors("SelectionGradientEdges", 3);
                selectionGradientMiddle = new Colors("SelectionGradientMiddle", 4);
                selectionBorder = new Colors("SelectionBorder", 5);
                selectionText = new Colors("SelectionText", 6);
                hoverGradientEdeges = new Colors("HoverGradientEdeges", 7);
                hoverGradientMiddle = new Colors("HoverGradientMiddle", 8);
                hoverBorder = new Colors("HoverBorder", 9);
                hoverText = new Colors("HoverText", 10);
                titleGradientEdeges = new Colors("TitleGradientEdeges", 11);
                titleText = new Colors("TitleText", 12);
                textInEditor = new Colors("TextInEditor", 13);
                textInList = new Colors("TextInList", 14);
                operatorInList = new Colors("OperatorInList", 15);
                operatorInEditor = new Colors("OperatorInEditor", 16);
                fieldInList = new Colors("FieldInList", 17);
                fieldInEditor = new Colors("FieldInEditor", 18);
                valueInList = new Colors("ValueInList", 19);
                valueInEditor = new Colors("ValueInEditor", 20);
                // Built last, after every field has been assigned, so none of its 21 entries is
                // null.
                allValues = new Colors[] { editorWaterMark, editorBackground, popupListBackground, selectionGradientEdges, selectionGradientMiddle, selectionBorder, selectionText, hoverGradientEdeges, hoverGradientMiddle, hoverBorder, hoverText, titleGradientEdeges, titleText, textInEditor, textInList, operatorInList, operatorInEditor, fieldInList, fieldInEditor, valueInList, valueInEditor };
            }

            /// <summary>
            /// Returns a fresh copy on every call. A caller can sort or overwrite its copy without
            /// affecting other callers or the order of allValues.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(1)]
            public static Colors[] values()
            {
                return (Colors[])allValues.Clone();
            }

            /// <summary>
            /// Looks up a constant by its exact, case-sensitive name through
            /// java.lang.Enum.valueOf; for example, "TextInList" gives the instance with ordinal
            /// 14. A name with no matching constant throws IllegalArgumentException, and a null
            /// name throws NullPointerException.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static Colors valueOf(string str)
            {
                // ClassLiteral<Colors>.Value supplies the Java Class object that
                // java.lang.Enum.valueOf needs to search this enum's constants.
                return (Colors)java.lang.Enum.valueOf(ClassLiteral<Colors>.Value, str);
            }

            /// <summary>
            /// Private, so the static constructor is the only place instances are made. That keeps
            /// one instance per constant and lets callers compare constants by reference.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private Colors(string str, int i)
                : base(str, i)
            {
                // GC.KeepAlive only keeps this instance reachable up to this point; it does not
                // change the constructed value.
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Font slots, built in the same pattern as Colors but with eight constants, ordinals 0 to
        /// 7. Where Colors uses the Field prefix, these slots use the Property prefix, so the two
        /// enums cannot be matched by name for those slots.
        /// </summary>
        [Serializable]
        [global::IKVM.Attributes.InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/search/editor/IFancyPopupListTheme$Fonts;>;")]
        [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class Fonts : java.lang.Enum
        {

            /// <summary>
            /// As in Colors, each property returns the instance that the static constructor created
            /// before the first access.
            /// </summary>
            public static Fonts TextInEditor { get { return textInEditor; } }
            public static Fonts TextInList { get { return textInList; } }
            public static Fonts OperatorInList { get { return operatorInList; } }
            public static Fonts OperatorInEditor { get { return operatorInEditor; } }
            public static Fonts PropertyInList { get { return propertyInList; } }
            public static Fonts PropertyInEditor { get { return propertyInEditor; } }
            public static Fonts ValueInList { get { return valueInList; } }
            public static Fonts ValueInEditor { get { return valueInEditor; } }
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts textInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts textInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts operatorInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts operatorInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts propertyInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts propertyInEditor;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts valueInList;
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Fonts valueInEditor;
            /// <summary>
            /// Array of the eight constants in ordinal order; values() returns copies of it.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static Fonts[] allValues;

            /// <summary>
            /// Returns a new copy on each call. This method appears before the static constructor
            /// in the source, but C# still runs that constructor first, so allValues is already set
            /// when this runs.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(1)]
            public static Fonts[] values()
            {
                return (Fonts[])allValues.Clone();
            }

            /// <summary>
            /// Matches an exact constant name; for example, "PropertyInEditor" gives ordinal 5. An
            /// unknown name throws IllegalArgumentException.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static Fonts valueOf(string str)
            {
                return (Fonts)java.lang.Enum.valueOf(ClassLiteral<Fonts>.Value, str);
            }

            /// <summary>
            /// Creates the eight constants with ordinals 0 to 7, then builds allValues in the same
            /// order. These numbers must stay equal to the __Enum members below.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 130, 113, 145, 113, 145, 113, 145, 113, 241, 52 })]
            static Fonts()
            {
                textInEditor = new Fonts("TextInEditor", 0);
                textInList = new Fonts("TextInList", 1);
                operatorInList = new Fonts("OperatorInList", 2);
                operatorInEditor = new Fonts("OperatorInEditor", 3);
                propertyInList = new Fonts("PropertyInList", 4);
                propertyInEditor = new Fonts("PropertyInEditor", 5);
                valueInList = new Fonts("ValueInList", 6);
                valueInEditor = new Fonts("ValueInEditor", 7);
                allValues = new Fonts[] { textInEditor, textInList, operatorInList, operatorInEditor, propertyInList, propertyInEditor, valueInList, valueInEditor };
            }

            /// <summary>
            /// Int-backed mirror of the constants, hidden from Java. Each value equals the ordinal
            /// of the same-named instance; for example, ValueInList = 6.
            /// </summary>
            [Serializable]
            [global::IKVM.Attributes.HideFromJava]
            public enum __Enum : int
            {
                TextInEditor = 0,
                TextInList = 1,
                OperatorInList = 2,
                OperatorInEditor = 3,
                PropertyInList = 4,
                PropertyInEditor = 5,
                ValueInList = 6,
                ValueInEditor = 7,
            }

            /// <summary>
            /// Private constructor that hands the name and ordinal to java.lang.Enum. Only the
            /// static constructor calls it, so each constant exists once.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(40)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private Fonts(string str, int i)
                : base(str, i)
            {
                System.GC.KeepAlive(this);
            }
        }
    }
}
