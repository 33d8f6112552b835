/*
 * Contract for a command message that has a name and parameters and can send a success reply, with
 * or without text, or an error reply; isReplied reports whether a reply was made. Each separator
 * constant is given as a char and as a string, and the two forms must name the same character.
 */
namespace com.daltedor.common
{
    public interface IMessage
    {
        public const char Separator = (char)65521;
        
        public static readonly string SeparatorStr = "\uFFF1";

        public const char StringArraySeparator = (char)65520;

        public static readonly string StringArraySeparatorStr = "\uFFF0";

        string getCommandName();
        
        string[] getParams();

        string[] getParams(int i);

        void replySuccess(string str);

        void replySuccess();

        void replyError(string str);

        org.eclipse.swt.@internal.LONG sendReparentDialogMessage(org.eclipse.jface.dialogs.Dialog d);

        bool isReplied();

        /// <summary>
        /// Copies of the interface constants, hidden from Java callers; the static constructor
        /// reads the strings from the interface, so both sets always match.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        public static class __Fields
        {
            public const char Separator = (char)65521;
            
            public static readonly string SeparatorStr;
            
            public const char StringArraySeparator = (char)65520;
            
            public static readonly string StringArraySeparatorStr;
            
            static __Fields()
            {
                SeparatorStr = IMessage.SeparatorStr;
                StringArraySeparatorStr = IMessage.StringArraySeparatorStr;
            }
        }
    }
}
