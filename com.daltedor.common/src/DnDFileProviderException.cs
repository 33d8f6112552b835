/*
 * Defines an unchecked exception that carries an integer error code next to its message. It also
 * holds a console routine, unrelated to the exception, that reads one token and prints a triangle
 * of its first character.
 */
namespace com.daltedor.common
{
    using System;
    using java.lang;
    using java.util;
    using IKVM.Attributes;
    using System.Runtime.Serialization;
    
    
    [Serializable()]
public class DnDFileProviderException : RuntimeException
    {
        
        /// <summary>
        /// A code value callers may pass in; the constructor stores any int without checking it
        /// against this constant.
        /// </summary>
        public const int DIRECTORY_NOT_ALLOWED = 1;
        
        private int _code;

        private const long serialVersionUID = 1L;
        
        [LineNumberTable(new byte[] {
                    159, 139, 162, 106, 104})]
[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DnDFileProviderException(string message, int code) : 
                base(message)
        {
            DnDFileProviderException _dnfileproviderException = this;
            _code = code;
        }
        
        [LineNumberTable(21)]
        public virtual int getErrorCode()
        {
            // Returns the code given to the constructor unchanged, so DIRECTORY_NOT_ALLOWED comes
            // back as 1.
            return _code;
        }
        
        [LineNumberTable(new byte[] {
                    159, 136, 130, 113, 110, 101, 101, 44, 137, 
                    237, 61, 237, 69, 105})]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void main()
        {
            Scanner sc = new Scanner(java.lang.System.@in);
            // Only the first character of the first whitespace-delimited token is used; with no
            // token, Scanner.next throws NoSuchElementException.
            int x = sc.next()[0];
            // Row i repeats the character i times, so row 3 is xxx; across all rows that is
            // 500,000,500,000 characters.
            for (int i = 1; i <= 1000000; i++)
            {
                for (int j = 1; j <= i; j++)
                {
                    java.lang.System.@out.print((char)x);
                }
                // Each row ends with a space before the line break.
                java.lang.System.@out.println(' ');
            }
            sc.close();
        }
        
        [IKVM.Attributes.HideFromJava()]
        protected DnDFileProviderException(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }
    }
}
