/*
 * Composes validators as a list checked in insertion order. Checking stops at the first failure
 * and remembers that validator, so getErrorMessage and getFixedValue can delegate to it; an empty
 * list is always valid.
 */
using System.Collections.Generic;

namespace com.daltedor.utils.validation {
    /**
     * Composition Validator for example if we need more then one error message
     */
    public class Validator : List<IValidator>, IFixValidator {
        /// <summary>
        /// Set by every isValid call to the first failing member, or to null, so the other methods
        /// reflect only the latest check.
        /// </summary>
        private IValidator _failedValidator;

        public bool isValid(object value, IAskUser askUser, IProperties context) {
            foreach (var validator in this) {
                if(!validator.isValid(value, askUser, context)) {
                    _failedValidator = validator;
                    return false;
                }
            }
            _failedValidator = null;
            return true;
        }

        public string getErrorMessage() {
            if (_failedValidator == null) return null;
            return _failedValidator.getErrorMessage();
        }

        public object getFixedValue(object value)
        {
            // Revalidates with a null askUser and context, so member validators must accept nulls.
            // When the failing member cannot fix values, null is returned.
            if (isValid(value, null, null)) return value;
            IFixValidator fixValidator = _failedValidator as IFixValidator;
            if(fixValidator == null) return null;

            return fixValidator.getFixedValue(value);
        }
    }
}
