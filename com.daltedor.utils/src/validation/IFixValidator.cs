namespace com.daltedor.utils.validation {

    /// <summary>
    /// A validator that can also repair a value it rejects.
    /// </summary>
    public interface IFixValidator : IValidator    {
        /**
         * the result should always be valid
         *
         *  @param value the value to fix
         */
        object getFixedValue(object value);
    }
}
