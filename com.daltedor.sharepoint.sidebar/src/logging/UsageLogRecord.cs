/*
 * Extends the Java logging record with five string fields that describe a usage event: the
 * operating-system user, the user name, a location, a document name and a search term. The values
 * are set once through a constructor and afterwards only read through getters, since the class has
 * no setters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.logging
{
    [Serializable]
    public class UsageLogRecord : java.util.logging.LogRecord
    {
        /// <summary>
        /// The five fields below are assigned only by the seven-argument constructor, and they keep
        /// whatever values it receives, null included.
        /// </summary>
        private string osUserName;
        private string userName;
        private string location;
        private string documentName;
        private string searchTerm;
        /// <summary>
        /// Fixed stream identifier for Java serialization; changing it stops records written with
        /// this value from being read back.
        /// </summary>
        private const long serialVersionUID = -1966159567208962731L;

        [LineNumberTable(34)]
        public virtual string getOsUserName()
        {
            return this.osUserName;
        }

        [LineNumberTable(38)]
        public virtual string getUserName()
        {
            return this.userName;
        }

        [LineNumberTable(42)]
        public virtual string getLocation()
        {
            return this.location;
        }

        [LineNumberTable(46)]
        public virtual string getDocumentName()
        {
            return this.documentName;
        }

        [LineNumberTable(50)]
        public virtual string getSearchTerm()
        {
            return this.searchTerm;
        }

        /// <summary>
        /// Hands the level and message to the base record, then stores the five extra values
        /// without checking them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        138,
        162,
        107,
        104,
        105,
        105,
        105,
        105
        })]
        public UsageLogRecord(java.util.logging.Level level, string msg, string osUserName, string userName, string location, string documentName, string searchTerm) : base(level, msg)
        {
            this.osUserName = osUserName;
            this.userName = userName;
            this.location = location;
            this.documentName = documentName;
            this.searchTerm = searchTerm;
        }

        /// <summary>
        /// For events that have no user name or location, both are stored as empty strings rather
        /// than null, so their getters return "" for records built here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        135,
        98,
        122
        })]
        public UsageLogRecord(java.util.logging.Level level, string msg, string osUserName, string documentName, string searchTerm) : this(level, msg, osUserName, "", "", documentName, searchTerm)
        {
            return;
        }

        [HideFromJava]
        static UsageLogRecord()
        {
            java.util.logging.LogRecord.__n3f1040d18b54b1c2cd1e4b5e();
        }

        [HideFromJava]
        protected UsageLogRecord(SerializationInfo context, StreamingContext contextArg) : base(context, contextArg)
        {
        }
    }
}
