namespace com.daltedor.common.collections
{
    /// <summary>Shared empty arrays (for toArray calls and "no result" answers).</summary>
    public sealed class EmptyArrays : java.lang.Object
    {
        public static readonly string[] EMPTY_STRINGS = new string[0];

        private EmptyArrays()
        {
        }
    }
}
