using System;
using System.Runtime.Serialization;
namespace com.daltedor.utils
{
    /// <summary>
    /// Base class in attempt to emulate enum classes
    /// </summary>
    [Serializable]
    abstract public partial class BaseHarmonyEnum
    {
        #region Members
        protected readonly string _name;
        protected readonly int _index;
        private readonly Functor<string> _displayName;

        /// <summary>
        /// Retrieves the value of the enum in a display format. Used mostly for enums used for dialog choices.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName.Invoke(); }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Constructs a new enum instance based on its name, display name and index
        /// </summary>
        /// <param name="name">The name of the instance being created</param>
        /// <param name="displayName">Provides the display name; the name is used when null</param>
        /// <param name="index">The ordinal of the instance</param>
        protected BaseHarmonyEnum(string name, Functor<string> displayName, int index)
        {
            _name = name;
            // A null provider falls back to the raw name, so DisplayName never invokes a null
            // delegate.
            _displayName = displayName == null ? () => _name : displayName;
            _index = index;
        }

        protected BaseHarmonyEnum(string name, int index) : this(name, null, index) { }

        #endregion



        #region Methods

        public override string ToString()
        {
            return _name;
        }

        public  virtual int ToOrdinal()
        {
            return _index;
        }

        /// <summary>
        /// Matches names case-insensitively and returns null when nothing matches, including for an
        /// empty array.
        /// </summary>
        protected static BaseHarmonyEnum ParseEnum(string name, BaseHarmonyEnum [] vals)
        {
            foreach (BaseHarmonyEnum item in vals)
                if (item._name.EqualsIgnoreCase(name))
                    return item;
                return null;
        }

        #endregion
    }


    /// <summary>
    /// T must be the deriving class itself so each enum type gets its own static AllItems array and
    /// counter.
    /// </summary>
    [Serializable]
    abstract public class BaseHarmonyEnum<T> : BaseHarmonyEnum, IObjectReference where T: BaseHarmonyEnum<T>
    {
        #region Members

        /// <summary>
        /// An array holding all possible enum values. 
        /// </summary>
        static  T[] AllItems = new T[5];

        /// <summary>
        /// The number of enum items created so far. Used to create new items and to resize the AllItems array
        /// </summary>
        protected static int AllItemsCount  { get; private set; }
       

        #endregion



        #region Constructors

        /// <summary>
        /// Constructs a new enum instance with the given name
        /// </summary>
        /// <param name="name">The name of the instance being created</param>
        protected BaseHarmonyEnum(string name) : base(name, AllItemsCount )
        {
            //Resize enum array if needed
            if(AllItems.Length == _index)
                Array.Resize(ref AllItems, 1 + AllItems.Length*2);

            //Add value to the array 
            AllItems[AllItemsCount++] = (T)(BaseHarmonyEnum)this;
        }

        /// <summary>
        /// Constructs a new enum instance with the given name and display name
        /// </summary>
        /// <param name="name">The name of the instance being created</param>
        protected BaseHarmonyEnum(string name, Functor<string> displayName)
            : base(name, displayName, AllItemsCount)
        {
            //Resize enum array if needed
            if (AllItems.Length == _index)
                Array.Resize(ref AllItems, 1 + AllItems.Length * 2);

            //Add value to the array 
            AllItems[AllItemsCount++] = (T)(BaseHarmonyEnum)this;
        }

        #endregion



        #region Methods

        // for proper reflection initialization (if enum is in another assembly)
        private static void EnsureEnumInitialization()
        {
            // Reading any public static field runs T's static initializer, which constructs every
            // declared instance and fills AllItems. This only applies when no instance exists yet.
            if (AllItemsCount == 0)
            {
                System.Reflection.FieldInfo[] fields = typeof(T).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (fields != null && fields.Length > 0)
                    fields[0].GetValue(null);
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Retrieve the enum value based on a string value
        /// </summary>
        /// <param name="name">The name of the enum instance to retrieve</param>
        /// <returns>The enum identified by the provided string</returns>
        public static T FromString(string name)
        {
            // Matching ignores case; an unknown name yields null rather than throwing.
            foreach(T item in getAllItems())
                if (item._name.EqualsIgnoreCase(name))
                    return item;
            return default(T);
        }

        /// <summary>
        /// Retrieve the enum value based on an integer value 
        /// </summary>
        /// <param name="ord">The index of the enum value</param>
        /// <returns>The enum in the index identified by the provided integer</returns>
        public static T FromOrdinal(int ord)
        {
            // Ordinals are the order in which instances were constructed, so reordering the static
            // fields changes every ordinal.
            return (ord >= 0 && ord < getAllItems().Length) ? getAllItems()[ord] : default(T);
        }
        #endregion

        /// <summary>
        /// The storage grows as 5, 11, 23... so it usually has spare slots. Trimming it to
        /// AllItemsCount makes Length equal the real count, which FromOrdinal relies on for its
        /// bounds check.
        /// </summary>
        public static T[] getAllItems()
        {
            //if we have all items fine but if not we need initilize the enums from tbe reflection
            if (!AllItemsCount.Equals(AllItems.Length))//Initialize the enums
            {
                EnsureEnumInitialization();
                Array.Resize(ref AllItems, AllItemsCount);

            }
            return AllItems;
        }

        #region IObjectReference Members


        /// <summary>
        /// Deserialization swaps the copy for the existing static instance with the same name, so
        /// == comparisons keep working after a round trip.
        /// </summary>
        public virtual object GetRealObject(StreamingContext context)
        {
             return FromString(_name);
        }

        #endregion
    }

}
