/*
 * Stores one dated contact activity as an immutable pair of a date and an ActivityType code.
 */
namespace com.daltedor.obvaro.data
{
    internal class Activity : IActivity
    {
        private readonly int _activityType;
        private readonly object _date;

        public Activity(object date, int activityType)
        {
            _date = date;
            _activityType = activityType;
        }

        public override string ToString()
        {
            // The date uses its own ToString, so type 2 prints the date followed by " CC"; a null
            // date prints " CC" alone.
            return string.Format("{0} {1}", _date, getActivityTypeString());
        }

        public int getActivityType()
        {
            return _activityType;
        }

        public string getActivityTypeString()
        {
            return ActivityType.toString(_activityType);
        }

        public object getDate()
        {
            return _date;
        }
    }
}
