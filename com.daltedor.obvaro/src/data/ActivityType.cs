/*
 * Defines int codes for a contact's role on a message or an IM entry, and maps each code to its
 * name.
 */
namespace com.daltedor.obvaro.data
{
    public static class ActivityType
    {
        public const int None = 0;
        public const int To = 1;
        public const int CC = 2;
        public const int BCC = 3;
        public const int From = 4;
        public const int IM = 5;

        public static string toString(int recipientType)
        {
            // Any value outside 1 to 5, such as 0, 6 or -1, returns "None".
            switch (recipientType)
            {
                case To:
                    return "To";
                case CC:
                    return "CC";
                case BCC:
                    return "BCC";
                case From:
                    return "From";
                case IM:
                    return "IM";
                default:
                    return "None";
            }
        }
    }
}
