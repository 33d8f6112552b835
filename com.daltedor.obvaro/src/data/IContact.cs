/*
 * Declares read-only access to a contact's profile, picture, provider id, activities and activity
 * count; Contact implements it.
 */
namespace com.daltedor.obvaro.data
{
    public interface IContact
    {
        string getAccountName();

        IActivity[] getActivities();

        double getActivityCount();

        string getBusinessPhone();

        string getDepartment();

        string getDisplayName();

        string getObvaroId();

        string getJobTitle();

        string getMobilePhone();

        object getPictureBytes();

        string getProviderId();
    }
}
