/*
 * Defines five colour theme instances: Black, Silver, Blue, White and Unknown. The static
 * constructor creates them once with ordinals 0 to 4 and keeps them in private static fields. .NET
 * code reaches them through read-only properties that return those same instances, so reference
 * comparison works. values() hands out a fresh copy of the private array, and valueOf looks up an
 * instance by its name through java.lang.Enum. The nested __Enum gives the same ordinals as plain
 * integers.
 */
namespace com.daltedor.common
{
    /// <summary>
    /// Fixed set of colour themes, declared as a Java-style enum so that Java code sees the usual
    /// name, ordinal, values() and valueOf behaviour.
    /// </summary>
    [System.Serializable]
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/daltedor/common/Theme;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    public sealed class Theme : java.lang.Enum
    {
        /// <summary>
        /// Each of these fields is set once in the static constructor and never reassigned in this
        /// class.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.Theme _black;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.Theme _silver;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.Theme _blue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.Theme _white;
        /// <summary>
        /// Unknown is an ordinary member with ordinal 4, and valueOf never returns it for an
        /// unrecognized name.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::com.daltedor.common.Theme _unknown;
        /// <summary>
        /// Master list in ordinal order. It is never handed out directly; values() only copies it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::com.daltedor.common.Theme[] _values;
        /// <summary>
        /// Empty; calling it only ensures that the static constructor has created the instances.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        public static void ClassInit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(1)]
        public static global::com.daltedor.common.Theme valueOf(string str)
        {
            // Matches the exact name given to the constructor, so "Blue" yields Blue but "blue" or
            // "BLUE" does not match. java.lang.Enum.valueOf throws IllegalArgumentException for a
            // name with no match and NullPointerException for null.
            return (global::com.daltedor.common.Theme)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.Theme>.Value, str);
        }

        /// <summary>
        /// Private, so the five instances built in the static constructor are the only ones; the
        /// name and ordinal go straight to java.lang.Enum.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(3)]
        private Theme(string str, int i) : base(str, i)
        {
            global::System.GC.KeepAlive(this);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 141, 98, 113, 113, 113, 113, 241, 58 })]
        static Theme()
        {
            // The ordinals passed here must match the numbers in __Enum below; values() returns
            // the themes in this same order.
            _black = new global::com.daltedor.common.Theme("Black", 0);
            _silver = new global::com.daltedor.common.Theme("Silver", 1);
            _blue = new global::com.daltedor.common.Theme("Blue", 2);
            _white = new global::com.daltedor.common.Theme("White", 3);
            _unknown = new global::com.daltedor.common.Theme("Unknown", 4);
            // values() copies from this array, so its order is the order callers see.
            _values = new global::com.daltedor.common.Theme[] { _black, _silver, _blue, _white, _unknown };
        }

        [global::IKVM.Attributes.LineNumberTable(1)]
        public static global::com.daltedor.common.Theme[] values()
        {
            // A fresh copy is returned on every call, so a caller that overwrites entries cannot
            // change the shared list or what later callers get.
            global::com.daltedor.common.Theme[] copy = new global::com.daltedor.common.Theme[_values.Length];
            // Copies all five references. The Theme objects themselves are shared; only the array
            // is new.
            global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(_values, 0, copy, 0, copy.Length);
            return copy;
        }

        /// <summary>
        /// Returns the single shared instance, so Theme.Black == Theme.valueOf("Black") holds.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.Theme Black
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _black;
            }
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.Theme Silver
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _silver;
            }
        }

        /// <summary>
        /// Returns the instance with ordinal 2, the one that __Enum.Blue mirrors.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.Theme Blue
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _blue;
            }
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.Theme White
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _white;
            }
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::com.daltedor.common.Theme Unknown
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                // Returns the same object that valueOf("Unknown") returns, with ordinal 4.
                return _unknown;
            }
        }

        /// <summary>
        /// Numeric mirror of the themes for .NET callers; each value equals the ordinal given to
        /// the matching instance in the static initializer.
        /// </summary>
        [global::System.Serializable, global::IKVM.Attributes.HideFromJava]
        public new enum __Enum
        {
            /// <summary>
            /// For example, Theme.Blue.ordinal() is 2, matching Blue = 2 here. Adding or reordering
            /// a theme means changing both lists together.
            /// </summary>
            Black = 0,
            Silver = 1,
            Blue = 2,
            White = 3,
            Unknown = 4,
        }
    }
}
