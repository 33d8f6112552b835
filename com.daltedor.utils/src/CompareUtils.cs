using System;

namespace com.daltedor.utils
{
   public class CompareUtils
   {     
     // preforms comparison between two generic objects for filtering purposes
     // a and b are assumed to be of the same type
     public static int compare( object a, object b, bool ignoreCase, bool trimTrailingSpaces )
     {
         if( a==null )
           return b==null ? 0 : -1;//nulls are the smallest

         if( b==null ) return 1;
                                         
         if( a is string && b is string ) //string are simpler to compare and also more frequently used
         {
            if( trimTrailingSpaces )  //cannot run trim on strings per spec, so need to double check if needed
                  return Utils.compareStrings( ((string)a).TrimEnd(), ((string)b).TrimEnd(), ignoreCase );
            else
                  return Utils.compareStrings( (string)a, (string)b, ignoreCase );
         }

         return ((IComparable)a).CompareTo( b ); //regular comparison for all other types
     }

     // identifies comparable objects
     public static bool isComparable( object o )
     {
         return o is IComparable;
     }

     // check if any of a elements match b
     public static bool matches( object[] a, object b, bool ignoreCase, bool trimTrailingSpaces )
     {
        if( a==null || b==null ) return false;

        foreach( var x in a )
           if( compare( x, b, ignoreCase, trimTrailingSpaces )==0 )
              return true;
     
      return false;//no match is found
     }    

     // check if any of a elements are >= b
     public static bool isAnyGreaterEquals( object[] a, object b, bool ignoreCase, bool trimTrailingSpaces )
     {
        if( a==null || b==null ) return false;

        foreach( var x in a )
           if( compare( x, b, ignoreCase, trimTrailingSpaces )>=0 )
              return true;

      return false;//no match is found
     }

     public static bool isAnySmallerEquals( object[] a, object b, bool ignoreCase, bool trimTrailingSpaces )
     {
        if( a==null || b==null ) return false;

        foreach( var x in a )
           if( compare( x, b, ignoreCase, trimTrailingSpaces )<=0 )
              return true;

      return false;//no match is found
     }

     // check if any of a elements match any elements in b
     public static bool matches( object[] a, object[] b, bool ignoreCase, bool trimTrailingSpaces )
     {
        if( a==null || b==null ) return false;

        foreach( var x in a )
           foreach( var y in b )
              if( compare( x, y, ignoreCase, trimTrailingSpaces )==0 )
                 return true;

        return false;//no match is found
     }
   }
}
