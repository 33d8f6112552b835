/*
 * Implements IContact as a record whose profile fields are fixed at construction. It also keeps a
 * growing list of Activity entries and an optional activity count that takes the place of the
 * list's size. The getters for optional profile strings turn null into an empty string, while the
 * display name, id, provider id and picture are returned as stored.
 */
using System.Collections.Generic;

namespace com.daltedor.obvaro.data
{
    public class Contact : IContact, System.ICloneable
    {
        private readonly string _accountName;
        private readonly List<IActivity> _activities;
        private readonly string _businessPhone;
        private readonly string _department;
        private readonly string _displayName;
        private readonly string _obvaroId;
        private readonly string _jobTitle;
        private readonly string _mobilePhone;
        private readonly object _pictureBytes;
        private readonly string _providerId;
        /// <summary>
        /// Zero means the count is unset, and getActivityCount then falls back to the number of
        /// recorded activities.
        /// </summary>
        private double _activityCount = 0;

        public Contact(string obvaroId, string displayName, string jobTitle, string department, string mobilePhone,
                       string businessPhone, string accountName, string providerId, object pictureBytes)
        {
            _obvaroId = obvaroId;
            _displayName = displayName;
            _jobTitle = jobTitle;
            _department = department;
            _mobilePhone = mobilePhone;
            _businessPhone = businessPhone;
            _accountName = accountName;
            _providerId = providerId;
            _pictureBytes = pictureBytes;
            _activities = new List<IActivity>();
        }

        public override string ToString()
        {
            return string.Format("{0} <{1}>", _displayName, _obvaroId);
        }

        public void addActivity(object date, int activityType)
        {
            _activities.Add(new Activity(date, activityType));
        }

        public void setActivityCount(double activityCount)
        {
            _activityCount = activityCount;
        }

        /// <summary>
        /// Only the constructor fields are carried over, so the clone starts with no activities and
        /// a count of zero, and it holds the same picture object reference.
        /// </summary>
        public object Clone()
        {
            return new Contact(_obvaroId, _displayName, _jobTitle, _department, _mobilePhone,
                               _businessPhone, _accountName, _providerId, _pictureBytes);
        }

        public string getAccountName()
        {
            return _accountName ?? string.Empty;
        }

        public IActivity[] getActivities()
        {
            // ToArray returns a copy, so callers cannot change the stored list through the array
            // they get back.
            return _activities.ToArray();
        }

        public double getActivityCount()
        {
            // For example, three addActivity calls give 3; after setActivityCount(7.5) the result
            // is 7.5, and setting 0 brings back the list count.
            return _activityCount != 0 ? _activityCount : _activities.Count;
        }

        public string getBusinessPhone()
        {
            return _businessPhone ?? string.Empty;
        }

        public string getDepartment()
        {
            return _department ?? string.Empty;
        }

        public string getDisplayName()
        {
            return _displayName;
        }

        public string getObvaroId()
        {
            return _obvaroId;
        }

        public string getJobTitle()
        {
            return _jobTitle ?? string.Empty;
        }

        public string getMobilePhone()
        {
            return _mobilePhone ?? string.Empty;
        }

        public object getPictureBytes()
        {
            return _pictureBytes;
        }

        public string getProviderId()
        {
            return _providerId;
        }
    }
}
