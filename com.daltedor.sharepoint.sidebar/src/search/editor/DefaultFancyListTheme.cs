/*
 * Supplies the popup list and the search editor with colors keyed by IFancyPopupListTheme.Colors.
 * A static constructor first builds fixed RGB fallback colors on the default Display.
 * createDefaultColorMap then asks a CSSColorManager scoped to "FancyList" for each named style,
 * and falls back to those RGB colors, to system colors, or to the application background and
 * foreground. The parameterless constructor uses that map, the other constructor accepts any
 * prepared map, and getColor only reads from whichever map was stored.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor
{
	using com.daltedor.common;
	using System.Runtime.CompilerServices;
	using global::IKVM.Attributes;
	using global::java.lang;
	using global::java.util;
	using global::org.eclipse.swt;
	using global::org.eclipse.swt.graphics;
	using global::org.eclipse.swt.widgets;

	public class DefaultFancyListTheme : java.lang.Object, IFancyPopupListTheme
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Display display;

		/// <summary>
		/// Fallback colors that createDefaultColorMap uses when the style source has no value for
		/// the matching name; they are static, so every instance shares the same Color objects.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color SelectionGradientEdges;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color SelectionGradientMiddle;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color SelectionBorder;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color HoverGradientEdeges;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color HoverGradientMiddle;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color HoverBorder;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color TitleGradientEdeges;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color TitleText;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color OperatorInList;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color OperatorInEditor;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color FieldInList;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color FieldInEditor;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color ValueInList;

		[Signature("Ljava/util/HashMap<Lcom/daltedor/sharepoint/sidebar/search/editor/IFancyPopupListTheme$Colors;Lorg/eclipse/swt/graphics/Color;>;")]
		private readonly global::java.util.HashMap _colorMap;

		/// <summary>
		/// Builds one entry per style key, and each cSSColorManager.getColor call takes a style
		/// name and a fallback color; for example, OperatorInEditor falls back to the static (225,
		/// 75, 75) color. It reads the static fallbacks, which the static constructor has filled
		/// before any static method of this class runs.
		/// </summary>
		[Signature("()Ljava/util/HashMap<Lcom/daltedor/sharepoint/sidebar/search/editor/IFancyPopupListTheme$Colors;Lorg/eclipse/swt/graphics/Color;>;")]
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 108, 135, 135, 159, 1, 125, 157,
			125, 125, 125, 153, 125, 125, 125, 153, 125, 157,
			125, 157, 125, 157, 125, 157, 125, 159, 1
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.util.HashMap createDefaultColorMap()
		{
			// Every style name looked up below is resolved within the "FancyList" scope of this
			// manager.
			global::com.daltedor.common.CSSColorManager cSSColorManager = new global::com.daltedor.common.CSSColorManager("FancyList");
			global::java.util.HashMap hashMap = new global::java.util.HashMap();
			// EditorWaterMark and ValueInEditor fall back to system colors of this display rather
			// than to fixed RGB values.
			Display @default = Display.getDefault();
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.EditorWaterMark, cSSColorManager.getColor("editor-watermark", @default.getSystemColor(SWT.COLOR_DARK_GRAY)));
			// Editor and popup backgrounds fall back to the application background, and TextInList
			// and TextInEditor to its foreground.
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.EditorBackground, cSSColorManager.getColor("editor-background", global::com.daltedor.common.JUIUtil.getAppBackground()));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.PopupListBackground, cSSColorManager.getColor("popup-list-background", global::com.daltedor.common.JUIUtil.getAppBackground()));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.SelectionGradientEdges, cSSColorManager.getColor("selection-gradient-edges", SelectionGradientEdges));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.SelectionGradientMiddle, cSSColorManager.getColor("selection-gradient-middle", SelectionGradientMiddle));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.SelectionBorder, cSSColorManager.getColor("selection-border", SelectionBorder));
			// SelectionText and HoverText are given null as their fallback, unlike every other
			// entry in this map.
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.SelectionText, cSSColorManager.getColor("selection-color", null));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.HoverGradientEdeges, cSSColorManager.getColor("hover-gradient-edges", HoverGradientEdeges));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.HoverGradientMiddle, cSSColorManager.getColor("hover-gradient-middle", HoverGradientMiddle));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.HoverBorder, cSSColorManager.getColor("hover-border-color", HoverBorder));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.HoverText, cSSColorManager.getColor("hover-text", null));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.TitleGradientEdeges, cSSColorManager.getColor("title-gradient-edges", TitleGradientEdeges));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.TitleText, cSSColorManager.getColor("title-color", TitleText));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.TextInList, cSSColorManager.getColor("text-in-list", global::com.daltedor.common.JUIUtil.getAppForeground()));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.TextInEditor, cSSColorManager.getColor("text-in-editor", global::com.daltedor.common.JUIUtil.getAppForeground()));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.OperatorInList, cSSColorManager.getColor("operator-in-list", OperatorInList));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.OperatorInEditor, cSSColorManager.getColor("operator-in-editor", OperatorInEditor));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.FieldInList, cSSColorManager.getColor("field-in-list", FieldInList));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.FieldInEditor, cSSColorManager.getColor("field-in-editor", FieldInEditor));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.ValueInList, cSSColorManager.getColor("value-in-list", ValueInList));
			hashMap.put(global::com.daltedor.sharepoint.sidebar.search.editor.IFancyPopupListTheme.Colors.ValueInEditor, cSSColorManager.getColor("value-in-editor", @default.getSystemColor(SWT.COLOR_INFO_FOREGROUND)));
			return hashMap;
		}

		/// <summary>
		/// Stores the given map as is, so later changes the caller makes to it show up in getColor;
		/// a null map is accepted here but makes every getColor call throw.
		/// </summary>
		[Signature("(Ljava/util/HashMap<Lcom/daltedor/sharepoint/sidebar/search/editor/IFancyPopupListTheme$Colors;Lorg/eclipse/swt/graphics/Color;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 130, 98, 137, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefaultFancyListTheme(global::java.util.HashMap colorMap)
		{
			this._colorMap = colorMap;
		}

		/// <summary>
		/// Runs once before the class is first used, so the fallback fields exist before the
		/// parameterless constructor calls createDefaultColorMap; each Color is created on the
		/// default Display.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 138, 162, 139, 127, 0, 127, 0, 159, 0,
			127, 0, 127, 0, 152, 127, 0, 182, 120, 153,
			120, 152, 248, 42
		})]
		static DefaultFancyListTheme()
		{
			display = Display.getDefault();
			// Selection and hover share the edge value (236, 245, 255) and the middle value (208,
			// 229, 255). SelectionBorder repeats that middle value, while HoverBorder uses (0,
			// 112, 192), the same value as the operator, field and value list colors.
			SelectionGradientEdges = new Color(display, 236, 245, 255);
			SelectionGradientMiddle = new Color(display, 208, 229, 255);
			SelectionBorder = new Color(display, 208, 229, 255);
			HoverGradientEdeges = new Color(display, 236, 245, 255);
			HoverGradientMiddle = new Color(display, 208, 229, 255);
			HoverBorder = new Color(display, 0, 112, 192);
			TitleGradientEdeges = new Color(display, 205, 205, 205);
			TitleText = new Color(display, 125, 125, 125);
			OperatorInList = new Color(display, 0, 112, 192);
			OperatorInEditor = new Color(display, 225, 75, 75);
			FieldInList = new Color(display, 0, 112, 192);
			FieldInEditor = new Color(display, 0, 112, 192);
			ValueInList = new Color(display, 0, 112, 192);
		}

		/// <summary>
		/// Each instance built this way gets its own map and queries the style source again, but it
		/// shares the static fallback Color objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 110
		})]
		public DefaultFancyListTheme() : this(DefaultFancyListTheme.createDefaultColorMap())
		{
		}

		/// <summary>
		/// A plain map lookup with no default of its own: a key missing from the stored map, or one
		/// stored with a null value, returns null.
		/// </summary>
		[LineNumberTable(96)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Color getColor(IFancyPopupListTheme.Colors c)
		{
			return (Color)this._colorMap.get(c);
		}
	}
}
