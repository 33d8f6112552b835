/*
 * List-item keys prefixed with listitem., giving listitem.DisplayName here.
 */
namespace com.daltedor.contentlibrary
{
    public class CustomListItemProperties : NodeProperties
    {
        public const string Prefix = "listitem.";
        public const string DisplayName = Prefix + "DisplayName";
    }
}
