/*
 * Declares read access to an activity's type code, its name and its date.
 */
namespace com.daltedor.obvaro.data
{
    public interface IActivity
    {
        int getActivityType();

        string getActivityTypeString();

        object getDate();
    }
}
