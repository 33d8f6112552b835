namespace com.daltedor.utils.validation {
    /// <summary>
    /// Context key whose value names the field being validated.
    /// </summary>
    public class ValidatorProps {
        /**
         * used to notify a validator the name of the field validated
         */
        public const string PropName_Field = "PropName_Field";
    }

}
