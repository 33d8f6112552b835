/*
 * Declares a selected person as a user name and an email string.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IPeopleSelection {
        string getUserName();
        string getEmail();
    }
}
