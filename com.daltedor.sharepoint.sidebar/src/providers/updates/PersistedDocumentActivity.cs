/*
 * Holds one stored document activity as values fixed at construction. These cover who acted
 * (email, account name, display name, SIP), the document URL and name, a favorite id, a numeric
 * activity type and an id. The activity date is kept exactly as given and exposed two ways.
 * getUTCDate returns that stored Date, while getActivityDate derives a new Date through
 * DateTimeConverter on every call.
 */
using java.util;

namespace com.daltedor.sharepoint.sidebar.providers.updates
{
    public class PersistedDocumentActivity : java.lang.Object
    {
        private string _userEmail;
        private string _userAccountName;
        private string _displayName;
        private string _favoriteID;
        private int _activityType;
        private string _docName;
        private string _docURL;
        /// <summary>
        /// Never modified here; the same Date instance is what getUTCDate hands out and what
        /// getLocalDate converts.
        /// </summary>
        private Date _activityDate;
        private string _sip;
        private long _id;

        public PersistedDocumentActivity(long id, string userEmail, string userAccName, string displayName, string sip, string favoriteID, string docURL, string docName, int type, Date activityDate)
        {
            this._userEmail = userEmail;
            this._userAccountName = userAccName;
            this._displayName = displayName;
            this._favoriteID = favoriteID;
            this._activityType = type;
            this._docName = docName;
            this._docURL = docURL;
            this._activityDate = activityDate;
            this._sip = sip;
            this._id = id;
        }

        public virtual string getDocumentURL()
        {
            return this._docURL;
        }

        public virtual string getUserEmail()
        {
            return this._userEmail;
        }

        public virtual string getUserAccountName()
        {
            return this._userAccountName;
        }

        public virtual string getDisplayName()
        {
            return this._displayName;
        }

        public virtual string getSip()
        {
            return this._sip;
        }

        public virtual string getFavoriteID()
        {
            return this._favoriteID;
        }

        public virtual int getActivityType()
        {
            return this._activityType;
        }

        public virtual string getDocName()
        {
            return this._docName;
        }

        /// <summary>
        /// Round-trips the date through DateTimeConverter. It first converts to a date-time value
        /// with the flag true, then back to a Calendar with the flag false, and the Calendar's
        /// getTime gives the returned Date.
        /// </summary>
        private Date getLocalDate(Date date)
        {
            object dateTime = DateTimeConverter.convertToDateTime(date, true);
            return DateTimeConverter.convertToCalendar(dateTime, false).getTime();
        }

        public virtual Date getActivityDate()
        {
            return this.getLocalDate(this._activityDate);
        }

        /// <summary>
        /// Returns the constructor's Date unchanged, without the conversion that getActivityDate
        /// applies.
        /// </summary>
        public virtual Date getUTCDate()
        {
            return this._activityDate;
        }

        public virtual long getID()
        {
            return this._id;
        }
    }
}
