/*
 * A three-valued boolean built on the ordinal enum base. False, True and NotDefined register in
 * that order, and text is mapped onto them by parsing it as a bool.
 */
using System;

namespace com.daltedor.utils
{
    [Serializable]
    public class BooleanTriState : BaseHarmonyEnum<BooleanTriState>
    {
        #region Members

        // Declare new instances of thie enum
        public static readonly BooleanTriState False = new BooleanTriState("False");
        public static readonly BooleanTriState True = new BooleanTriState("True");
        public static readonly BooleanTriState NotDefined = new BooleanTriState("NotDefined");

        #endregion



        #region Constructors
        private BooleanTriState(string name) : base(name) { }

        #endregion

        #region Methods
        /// <summary>
        /// Hides the base name lookup. Text that bool.TryParse accepts, such as "TRUE" or " false
        /// ", picks True or False; anything else, null included, gives NotDefined rather than null.
        /// </summary>
        public static BooleanTriState FromString(string value)
        {
            bool res;
            return bool.TryParse(value, out res) ? (res ? True : False) : NotDefined;
        }


        /// <summary>
        /// NotDefined counts as true only when defVal is true, so NotDefined.isTrue(false) is
        /// false.
        /// </summary>
        public bool isTrue(bool defVal)
        {
            return this == True || ( this== NotDefined && defVal );
        }

        /// <summary>
        /// The same rule applies here, so with defVal true NotDefined passes both isTrue and
        /// isFalse.
        /// </summary>
        public bool isFalse(bool defVal)
        {
            return this == False || (this == NotDefined && defVal);
        }

        #endregion
    }
}
