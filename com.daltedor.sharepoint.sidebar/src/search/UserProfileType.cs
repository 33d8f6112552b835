/*
 * A Java-style enumeration of seven people-profile kinds, None through Full, with ordinals 0 to 6
 * fixed in the static constructor. values returns a fresh copy of the ordered array, and valueOf
 * looks a constant up by name through the Java enum lookup. Further properties return the same
 * singletons under more names, so every name for a kind resolves to one instance and constants can
 * be compared by reference.
 */
namespace com.daltedor.sharepoint.sidebar.search
{
    [global::System.Serializable]
    public sealed class UserProfileType : global::java.lang.Enum
    {
        /// <summary>
        /// Singletons set once in the static constructor; each ordinal matches its position in
        /// _values.
        /// </summary>
        internal static UserProfileType _none;
        internal static UserProfileType _colleague;
        internal static UserProfileType _recent;
        internal static UserProfileType _search;
        internal static UserProfileType _suggested;
        internal static UserProfileType _integrated;
        internal static UserProfileType _full;
        private static UserProfileType[] _values;

        /// <summary>
        /// The constructor is private, so the seven constants created below are the only instances
        /// made here; the name and ordinal go to java.lang.Enum.
        /// </summary>
        private UserProfileType(string str, int i)
            : base(str, i)
        {
            global::System.GC.KeepAlive(this);
        }

        static UserProfileType()
        {
            _none = new UserProfileType("None", 0);
            _colleague = new UserProfileType("Colleague", 1);
            _recent = new UserProfileType("Recent", 2);
            _search = new UserProfileType("Search", 3);
            _suggested = new UserProfileType("Suggested", 4);
            _integrated = new UserProfileType("Integrated", 5);
            _full = new UserProfileType("Full", 6);
            // The order here is the ordinal order that values exposes.
            _values = new[]
                {
                    _none,
                    _colleague,
                    _recent,
                    _search,
                    _suggested,
                    _integrated,
                    _full
                };
        }

        /// <summary>
        /// Copying keeps callers from altering the shared array; writing copy[0] leaves _values[0]
        /// unchanged.
        /// </summary>
        public static UserProfileType[] values()
        {
            UserProfileType[] copy = new UserProfileType[_values.Length];
            global::System.Array.Copy(_values, copy, copy.Length);
            return copy;
        }

        /// <summary>
        /// The name must match a constant's name exactly, such as "Recent"; the lookup goes through
        /// this type's class literal.
        /// </summary>
        public static UserProfileType valueOf(string str)
        {
            return (UserProfileType)global::java.lang.Enum.valueOf(
                global::ikvm.@internal.ClassLiteral<UserProfileType>.Value, str);
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType None
        {
            get
            {
                return _none;
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType Colleague
        {
            get
            {
                return _colleague;
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType Recent
        {
            get
            {
                return _recent;
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType Search
        {
            get
            {
                return _search;
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType Suggested
        {
            get
            {
                return _suggested;
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType Integrated
        {
            get
            {
                return _integrated;
            }
        }

        public static global::com.daltedor.sharepoint.sidebar.search.UserProfileType Full
        {
            get
            {
                return _full;
            }
        }

        // The types under the names the people views use (the recent view under its compiled name).
        public static UserProfileType SEARCH => _search;
        /// <summary>
        /// Aliases return existing instances, so SuggestedColleague, SUGGESTED and SUGGESTED_TAG
        /// are all the same object as Suggested.
        /// </summary>
        public static UserProfileType SuggestedColleague => _suggested;
        public static UserProfileType __nc95d9e615a971dfc20f3f201 => _recent;
        /// <summary>
        /// RECENT and RECENT_TAG also return the Recent instance, not a new one.
        /// </summary>
        public static UserProfileType RECENT => _recent;
        public static UserProfileType SUGGESTED => _suggested;
        /// <summary>The names the cards use: recent and suggested cards, the sidebar's selected person (the integrated card) and the full card.</summary>
        public static UserProfileType RECENT_TAG => _recent;
        public static UserProfileType SUGGESTED_TAG => _suggested;
        public static UserProfileType SELECTION => _integrated;
        public static UserProfileType PEOPLE_TAG => _full;

        [global::System.Serializable]
        public enum __Enum
        {
            None,
            Colleague,
            Recent,
            Search,
            Suggested,
            Integrated,
            Full
        }
    }
}
