namespace com.daltedor.common
{
    public partial class JTextUtil
    {
        /// <summary>isTrue for non-empty text; defVal when the text is null or empty.</summary>
        public static bool isTrue(string s, bool defVal)
        {
            return notEmpty(s) ? isTrue(s) : defVal;
        }
    }
}
