/*
 * Formats each log record as one comma-separated line: a leading line break, the record's
 * timestamp, its message and, for a UsageLogRecord, the OS user, user name and location, then the
 * document name and search term when they are non-empty.
 */
using System;
using java.lang;
using java.util.logging;

namespace com.daltedor.common.logging
{
    public class CSVFormatter : java.util.logging.Formatter
    {
        /// <summary>
        /// Written before every field after the timestamp, so the timestamp is the first column.
        /// </summary>
        private const char separator = ',';

        private static void separatorAppend(java.lang.StringBuffer sb, string v)
        {
            sb.append(separator).append(v);
        }

        public override string format(java.util.logging.LogRecord record)
        {
            var sb = new java.lang.StringBuffer();
            var logDate = new java.util.Date();
            logDate.setTime(record.getMillis());

            // The line break comes before the record rather than after it.
            sb.append(JTextUtil.NewLine);
            // Commas in the default locale's date-time text are replaced with spaces so that the
            // timestamp stays in one column.
            sb.append(java.lang.String.instancehelper_replace((java.text.DateFormat.getDateTimeInstance().format(logDate)), separator, (char)" ".ToCharArray().GetValue(0)));


            separatorAppend(sb, record.getMessage());

            UsageLogRecord usageRecord = record as UsageLogRecord;
            if (usageRecord != null)
            {
                separatorAppend(sb, usageRecord.getOsUserName());
                separatorAppend(sb, usageRecord.getUserName());
                separatorAppend(sb, usageRecord.getLocation());

                // An empty document name or search term is left out entirely rather than written
                // as an empty column, unlike the three fields above.
                if (!JTextUtil.IsNullOrEmpty(usageRecord.getDocumentName()))
                {
                    separatorAppend(sb, usageRecord.getDocumentName());                    
                }

                if (!JTextUtil.IsNullOrEmpty(usageRecord.getSearchTerm()))
                {
                    separatorAppend(sb, usageRecord.getSearchTerm());
                }
                
            }
            return sb.toString();
        }
    }
}
