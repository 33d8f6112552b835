/*
 * Defines a fixed set of property type markers as shared instances. The private constructor stops
 * other instances from being made, so types are compared by reference, as UserProfile2 does with
 * Date and StringArray.
 */
namespace com.daltedor.contentlibrary {
public class UserPropertyType {
    private UserPropertyType() { }

    public static UserPropertyType Activities = new UserPropertyType();

    public static UserPropertyType Binary = new UserPropertyType();

    public static UserPropertyType Date = new UserPropertyType();

    public static UserPropertyType EMail = new UserPropertyType();

    public static UserPropertyType Memberships = new UserPropertyType();

    public static UserPropertyType String = new UserPropertyType();

    public static UserPropertyType StringArray = new UserPropertyType();

    public static UserPropertyType Url = new UserPropertyType();
}
}
