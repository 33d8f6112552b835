/*
 * Row contract for h2 results: values read and written by column index, a long key, a version, a
 * column count and a memory figure; setKeyAndVersion takes its input from another row.
 */
namespace org.h2.result
{
    using global::org.h2.value;

    public interface SearchRow
    {
        
        public static readonly SearchRow[] EMPTY_ARRAY;
        
        Value getValue(int i);
        
        void setValue(int i, Value v);
        
        long getKey();
        
        int getVersion();
        
        void setKey(long l);
        
        int getColumnCount();
        
        void setKeyAndVersion(SearchRow sr);
        
        int getMemory();
        
        /// <summary>
        /// Copy of EMPTY_ARRAY hidden from Java callers; the static constructor assigns the same
        /// reference, so both names share one array.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        public static class __Fields
        {
            
            public static readonly SearchRow[] EMPTY_ARRAY;
            
            static __Fields()
            {
                EMPTY_ARRAY = SearchRow.EMPTY_ARRAY;
            }
        }
    }
}
