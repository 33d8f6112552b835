/*
 * Extension helpers for XML escaping, string formatting and joining arrays or collections with a
 * separator. xmlFormat escapes only the string arguments before calling format. All join overloads
 * end up in String.Join.
 */
using System;
using System.Collections;
using System.Xml;
using System.Security;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace com.daltedor.utils
{
    public static class MiscExts
    {
        public static XmlNode[] ToArray( this XmlNodeList list )
        {
            var arr = new  XmlNode[list.Count];
            for( var i=0; i<list.Count; ++i ) arr[i]=list[i];
            return arr;
        }

        public static  string xmlEscape( this  string that ) => SecurityElement.Escape(that);

        public static  string format( this  string that, params  object [] args ) => string.Format(that,args);

        public static  string xmlFormat( this  string that, params  object [] args )
        {
             // Non-string arguments, such as numbers, pass through unescaped.
             var sanitizedArgs = Coll.ConvertAll( args, s=>s is string ? xmlEscape( (string)s ) : s);
            return format( that, sanitizedArgs );
        }

        public static string join( this ICollection<string> that, string sep )
        {
            return Coll.toArray( that ).join( sep );
        }

        public static string join( this string[] that, string sep )
        {
            return String.Join( sep, that );
        }

        public static string join<T>( this T[] that, string sep ) where T:class
        {
            // Null elements become empty strings, so { "a", null, "b" } joined with "," gives
            // "a,,b".
            var strs = Coll.ConvertAll<T, string>( that, o => o!=null ? o.ToString() : string.Empty );
            return strs.join( sep );
        }
    }

}
