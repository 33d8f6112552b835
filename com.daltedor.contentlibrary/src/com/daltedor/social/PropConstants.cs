/*
 * Shared constants: a -1 sentinel, a timestamp pattern with a literal T and three-digit
 * milliseconds, and string flags that mostly repeat their own names.
 */
namespace com.daltedor.social
{
    public class PropConstants
    {
        public const int USE_ALTERNATIVE_ID = -1;

        public const string FIND_FROM_LIST = "FIND_FROM_LIST";

        public const string STAMP_ISO_FMT = "yyyy-MM-dd'T'HH:mm:ss.fffZ";

        public const string CHANGE_COMMENT = "CHANGE_COMMENT";

        public const string PROP_LIBRARY_TYPE_ECM = "communityECMFiles";

        public const string PROP_INVITE_PEOPLE = "PROP_INVITE_PEOPLE";

        /// <summary>
        /// Its value is "PROP_MO_REMOVE_PRIVATE_FILES", not the constant's own name.
        /// </summary>
        public const string MOVEOP_REMOVE_PRIVATE_FILES = "PROP_MO_REMOVE_PRIVATE_FILES";

        public const string MOVEOP_MAKE_FILES_PUBLIC = "MOVEOP_MAKE_FILES_PUBLIC";

        public const string MOVEOP_REMOVE_RESHARE_OFF = "MOVEOP_REMOVE_RESHARE_OFF";
    }
}
