namespace com.daltedor.utils
{
    public static class PropertyUtils
    {
        // clients that wish to access raw property values need to append $value to the relevant column name in a Query
        public static string getPropertyValueName( string propName )
        {
            return propName + "$value";
        }
    }
}
