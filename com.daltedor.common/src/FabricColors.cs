/*
 * Defines a fixed set of eight named entries, each holding a normal RGB triple and a high-contrast
 * RGB triple, all built once in the static constructor. getColor turns an entry into an SWT Color
 * on first use. It asks the default Display whether high contrast is on, builds a Color from the
 * matching triple and passes it with a name-based key to JUIUtil.getCSSColor, then caches whatever
 * that returns. values and valueOf give enum-style lookup over the shared allValues array, and the
 * C# properties and the nested __Enum mirror the same eight entries in ordinal order.
 */
using System;
using global::java.lang;
using global::org.eclipse.swt.graphics;


namespace com.daltedor.common
{
    /// <summary>
    /// Both constructors are private, so instances exist only as the eight created in the static
    /// constructor, and comparing entries by reference is meaningful.
    /// </summary>
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Super)]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/common/FabricColors;>;")]
    [Serializable]
    public sealed class FabricColors : global::java.lang.Enum
    {
        /// <summary>
        /// These are the static instances for ordinals 0 to 4, and the public properties further
        /// down return these same objects.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.FabricColors success;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.FabricColors severWarning;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.FabricColors search;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.FabricColors graySearch;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.FabricColors yellowHighlight;
        /// <summary>
        /// These are the backing fields for the three entries exposed through the expression-bodied
        /// properties near the end of the class.
        /// </summary>
        internal static global::com.daltedor.common.FabricColors splitter_;
        internal static global::com.daltedor.common.FabricColors scrollHeader;
        internal static global::com.daltedor.common.FabricColors schemeBlue;
        /// <summary>
        /// Set once in the constructor, this triple is used when the display is not in high
        /// contrast at the first getColor call.
        /// </summary>
        internal global::org.eclipse.swt.graphics.RGB _rgb;
        /// <summary>
        /// This triple is used when Display.getHighContrast() is true at the first getColor call,
        /// and it equals _rgb for entries built with only three components.
        /// </summary>
        internal global::org.eclipse.swt.graphics.RGB _highContrastRgb;
        /// <summary>
        /// This stays null until the first getColor call and then holds the cached result; nothing
        /// in the shown code resets it.
        /// </summary>
        internal global::org.eclipse.swt.graphics.Color _color;
        /// <summary>
        /// This array backs values() in ordinal order, and values() hands out only copies of it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::com.daltedor.common.FabricColors[] allValues;
        /// <summary>
        /// The body is empty, but calling it still forces the static constructor to run first, so
        /// all eight entries exist once it returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void initialize()
        {
        }
        
        

        /// <summary>
        /// The high-contrast components come before the normal ones, so for Success 20,60,16 goes
        /// to _highContrastRgb and 223,246,221 goes to _rgb. _color is left null, so construction
        /// never touches an SWT Display.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 139, 114, 113 })]
        private FabricColors(global::System.String str, int i, int hRed, int hGreen, int hBlue, int red, int green, int blue)
            : base(str, i)
        {
            this._rgb = new global::org.eclipse.swt.graphics.RGB(red, green, blue);
            this._highContrastRgb = new global::org.eclipse.swt.graphics.RGB(hRed, hGreen, hBlue);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The same three components are passed twice, so both triples match, and Search ends up
        /// with 15,109,190 in normal and high-contrast mode alike.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)20)]
        private FabricColors(global::System.String str, int i, int red, int green, int blue)
            : this(str, i, red, green, blue, red, green, blue)
        {
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Ordinals 0 to 7 are assigned in declaration order and have to match both the allValues
        /// order and the __Enum member order. The strings passed here are what name() and valueOf
        /// use, so scrollHeader answers to "SCROLL_HADER" and schemeBlue to
        /// "_FabricColorSchemeBlue".
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 162, 127, 7, 127, 9, 122, 127, 1, byte.MaxValue, 6, 58 })]
        static FabricColors()
        {
            success = new global::com.daltedor.common.FabricColors("Success", 0, 20, 60, 16, 223, 246, 221);
            severWarning = new global::com.daltedor.common.FabricColors("SeverWarning", 1, 154, 42, 3, 254, 217, 204);
            search = new global::com.daltedor.common.FabricColors("Search", 2, 15, 109, 190);
            graySearch = new global::com.daltedor.common.FabricColors("GraySearch", 3, 202, 198, 196);
            yellowHighlight = new global::com.daltedor.common.FabricColors("YellowHighlight", 4, 48, 48, 0, 255, 247, 208);
            splitter_ = new global::com.daltedor.common.FabricColors("splitter", 5, 200, 198, 196);
            scrollHeader = new global::com.daltedor.common.FabricColors("SCROLL_HADER", 6, 243, 242, 241);
            schemeBlue = new global::com.daltedor.common.FabricColors("_FabricColorSchemeBlue", 7, 0, 32, 80, 222, 236, 249);
            allValues = new global::com.daltedor.common.FabricColors[8]
            {
                success, 
                severWarning, 
                search, 
                graySearch, 
                yellowHighlight,
                splitter_,
                scrollHeader,
                schemeBlue
            };
        }
        
        /// <summary>
        /// Only the first call reads the contrast setting, so the triple chosen then is kept for
        /// the rest of the run even if the display setting changes later. The key is built from
        /// name(), for example "FabricColors-Search" for search or "FabricColors-splitter" for
        /// splitter_. The Color created here goes to JUIUtil.getCSSColor, and its return value is
        /// what gets cached and returned.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 98, 105, 103, 159, 35 })]
        public global::org.eclipse.swt.graphics.Color getColor()
        {
            if (this._color == null)
            {
                // The default Display is fetched first because both the contrast query and the
                // Color constructor need it.
                global::org.eclipse.swt.widgets.Display display = global::org.eclipse.swt.widgets.Display.getDefault();
                this._color = JUIUtil.getCSSColor((("FabricColors-") + (base.name())), new global::org.eclipse.swt.graphics.Color(display, (!display.getHighContrast()) ? this._rgb : this._highContrastRgb));
            }
            return this._color;
        }
        
        /// <summary>
        /// Each call returns a new array of length 8 copied from allValues, so a caller that writes
        /// into the result does not change what later calls return.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable((ushort)1)]
        public static global::com.daltedor.common.FabricColors[] values()
        {
            global::com.daltedor.common.FabricColors[] enums = global::com.daltedor.common.FabricColors.allValues;
            global::com.daltedor.common.FabricColors[] enums2 = enums;
            int start = 0;
            int set;
            global::com.daltedor.common.FabricColors[] enums3 = new global::com.daltedor.common.FabricColors[set = enums2.Length];
            global::com.daltedor.common.FabricColors[] enums4 = enums3;
            // This copies set elements starting at index 0 of both arrays, where set holds the
            // source length.
            global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(enums, start, enums3, 0, set);
            return enums4;
        }

        /// <summary>
        /// The lookup matches the names given in the static constructor, not the C# field or
        /// property names, so "SCROLL_HADER" returns scrollHeader while "scrollHeader" finds
        /// nothing. java.lang.Enum.valueOf throws IllegalArgumentException for a name with no
        /// match.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)1)]
        public static global::com.daltedor.common.FabricColors valueOf(global::System.String str)
        {
            return (global::com.daltedor.common.FabricColors)global::java.lang.Enum.valueOf(typeof(global::com.daltedor.common.FabricColors), str);
        }
        
        /// <summary>
        /// Each of these properties returns the shared static instance, so repeated reads yield the
        /// same object and therefore the same cached Color.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.FabricColors Success
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return global::com.daltedor.common.FabricColors.success;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.FabricColors SeverWarning
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return global::com.daltedor.common.FabricColors.severWarning;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.FabricColors Search
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return global::com.daltedor.common.FabricColors.search;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.FabricColors GraySearch
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return global::com.daltedor.common.FabricColors.graySearch;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.FabricColors YellowHighlight
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return global::com.daltedor.common.FabricColors.yellowHighlight;
            }
        }
        
        
        
        /// <summary>Separator lines (neutral gray).</summary>
        public static global::com.daltedor.common.FabricColors splitter => splitter_;
        /// <summary>Background of scroll headers (light neutral).</summary>
        public static global::com.daltedor.common.FabricColors SCROLL_HADER => scrollHeader;
        /// <summary>Background of blue information banners.</summary>
        public static global::com.daltedor.common.FabricColors _FabricColorSchemeBlue => schemeBlue;

        /// <summary>
        /// The members are declared in ordinal order and take C# default numbering, so Success is 0
        /// and _FabricColorSchemeBlue is 7, matching the ordinals passed in the static constructor.
        /// </summary>
        [Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            
            Success, 
            
            
            SeverWarning, 
            
            
            Search, 
            
            
            GraySearch, 
            
            
            YellowHighlight,
            /// <summary>
            /// The last three members spell exactly the names passed to the base constructor,
            /// including the leading underscore on _FabricColorSchemeBlue.
            /// </summary>
            splitter,
            SCROLL_HADER,
            _FabricColorSchemeBlue
        }
    }
}
