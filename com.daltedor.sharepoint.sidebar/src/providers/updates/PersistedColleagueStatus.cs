/*
 * Carries one colleague's stored status as values fixed at construction: user id, account name,
 * status text and date. The constructor normalises the date: a JDBC Timestamp is converted through
 * DateTimeConverter, while any other object, including null, is kept as given.
 */
using java.sql;

namespace com.daltedor.sharepoint.sidebar.providers.updates
{
    public class PersistedColleagueStatus : java.lang.Object
    {
        private string _userId;
        private string _accountName;
        private string _status;
        /// <summary>
        /// Typed as object because it holds either the converted Timestamp or whatever other value
        /// was passed in.
        /// </summary>
        private object _date;

        public PersistedColleagueStatus(string userId, string accountName, string status, object date)
        {
            this._userId = userId;
            this._accountName = accountName;
            this._status = status;
            if (date is Timestamp)
            {
                date = DateTimeConverter.convertToDateTime((java.util.Date)date, true);
            }
            this._date = date;
        }

        public virtual string getUserId()
        {
            return this._userId;
        }

        public virtual string getAccountName()
        {
            return this._accountName;
        }

        public virtual string getStatus()
        {
            return this._status;
        }

        public virtual object getDate()
        {
            return this._date;
        }
    }
}
