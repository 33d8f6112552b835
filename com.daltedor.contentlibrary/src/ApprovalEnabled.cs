/*
 * Three shared instances form a closed set compared by reference; the private constructor prevents
 * creating any others.
 */
namespace com.daltedor.contentlibrary
{
    public class ApprovalEnabled
    {
        private ApprovalEnabled()
        {
        }

        public static readonly ApprovalEnabled Yes = new ApprovalEnabled();
        public static readonly ApprovalEnabled No = new ApprovalEnabled();
        public static readonly ApprovalEnabled NotApplicable = new ApprovalEnabled();
    }
}
