/*
 * Adds per-use context (OS user, user name, location, document name, search term) to a log
 * record's level and message, so that CSVFormatter can write it as extra columns. The fields are
 * set only by the constructors and are read through getters.
 */
using System;
using java.util.logging;
using java.lang;

namespace com.daltedor.common.logging
{
    [Serializable]
    public class UsageLogRecord : LogRecord 
    {
        #region Attributes
        private string osUserName;
        private string userName;
        private string location;
        private string documentName;
        private string searchTerm;
        private const long serialVersionUID = -1966159567208962731L;
        #endregion Attributes

        #region Constructor
        public UsageLogRecord(Level level, string msg, string osUserName, string userName, string location, string documentName, string searchTerm) :
            base(level, msg)
        {
            this.osUserName = osUserName;
            this.userName = userName;
            this.location = location;
            this.documentName = documentName;
            this.searchTerm = searchTerm;
        }

        /// <summary>
        /// Passes empty strings for user name and location. CSVFormatter still writes these as
        /// empty columns, because it skips only an empty document name or search term.
        /// </summary>
        public UsageLogRecord(Level level, string msg, string osUserName, string documentName, string searchTerm) :
            this(level, msg, osUserName, "", "", documentName, searchTerm)
        {
        }
        #endregion Constructor

        #region Methods
        public virtual string getOsUserName() { return osUserName; }
        public virtual string getUserName() { return userName; }
        public virtual string getLocation() { return location; }
        public virtual string getDocumentName() { return documentName; }
        public virtual string getSearchTerm() {return searchTerm; }
        #endregion Methods
    }
}
