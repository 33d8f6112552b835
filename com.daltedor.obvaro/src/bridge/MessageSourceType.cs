/*
 * Defines int codes for where a message came from and maps each code to its name.
 */
namespace com.daltedor.obvaro.bridge
{
    public class MessageSourceType 
    {
        public const int None = 0;
        public const int Send = 1;
        public const int Recieve = 2;
        public const int Collect = 3;
        public const int DoneCollecting = 4;
        public const int IM = 5;

        public static string toString(int messageSourceType)
        {
            // Any code not listed, including negative ones, falls through to "None" just as 0
            // does; for example, toString(9) returns "None".
            switch (messageSourceType)
            {
                case Send:
                    return "Send";
                // The returned text is spelled "Recieve", so any code that compares names must use
                // that exact spelling.
                case Recieve:
                    return "Recieve";
                case Collect:
                    return "Collect";
                case DoneCollecting:
                    return "DoneCollecting";
                case IM:
                    return "IM";
                default:
                    return "None";
            }
        }
    }
}
