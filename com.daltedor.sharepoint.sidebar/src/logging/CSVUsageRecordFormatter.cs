/*
 * Formats usage log records as comma-separated rows for a java.util.logging handler. getHead uses
 * reflection to read the handler's private "fileName" field and checks whether that file already
 * holds data. It emits the column header only when the file does not. format writes each
 * UsageLogRecord as one row and passes free-text values through csvField for quoting. Each row
 * begins with a line break instead of ending with one, so the header and every row land on
 * separate lines.
 */
using System;
using com.daltedor.common;
using ikvm.extensions;
using java.text;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.logging;
using File = java.io.File;
using String = System.String;
using Object = System.Object;
using Formatter = java.util.logging.Formatter;

namespace com.daltedor.sharepoint.sidebar.logging
{
    public class CSVUsageRecordFormatter : Formatter
    {
        private static readonly Logger Log = Logger.getLogger(((java.lang.Class)typeof(CSVUsageRecordFormatter)).getName());
        internal const char _separator = ',';

        public CSVUsageRecordFormatter()
        {
        }

        /// <summary>
        /// The pattern keeps only year, month and day, so every row records the day and drops the
        /// time of day.
        /// </summary>
        internal static readonly SimpleDateFormat _dateFormat = new SimpleDateFormat("yyyy-MM-dd");


        /// <summary>
        /// If header have to be added to the log returns "Date,Operation,Windows User,SharePoint User,Location,Document or SrchTerm" otherwise return ""
        /// Determination is based on file size; if file empty or new returns Header
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        /// <seealso cref="getPrivateField"/>
        public override String getHead(Handler h)
        {
            string head = base.getHead(h);
            String fileName = null;
            // This starts at 1, so any failure inside the try block leaves it set and the header
            // is written.
            var isNewFile = 1;
            try {
                // getDeclaredFields only searches the handler's own class, so a handler whose
                // fileName is inherited yields null and falls into the warning path.
                fileName = (String) getPrivateField(h, "fileName");
                if (JTextUtil.IsNullOrEmpty(fileName))
                    throw new java.lang.Exception("getPrivateField failed");
                var file = new File(fileName);

                // A file that exists but holds 50 bytes or fewer is still treated as new and gets
                // a header.
                if (file.exists() && file.length() > 50) {
                    isNewFile = 0;
                };
            } catch (System.Exception ex) {
                CSVUsageRecordFormatter.Log.warning("CSVUsageRecordFormatter.getHead failed to determine if need to add headers");
                ;
            };
            return head + ((isNewFile == 0) ? "" : "Date" + ',' + "Operation" + ',' + "Windows User" + ',' + "SharePoint User" + ',' + "Location" + ',' + "Document or SrchTerm");
        }

        /// <summary>
        /// get private/hidden field from object
        /// </summary>
        /// <param name="o">object instance</param>
        /// <param name="fieldName">field name</param>
        /// <returns>field value, or null if no such field or no access to field</returns>
        public static Object getPrivateField(Object o, String fieldName)
        {
            if ((o == null) || (fieldName == null))
                throw new java.lang.IllegalArgumentException();
            Field[] fields = o.getClass().getDeclaredFields();
            for (var f = 0; f < fields.Length; f++) {
                if (fieldName.Equals(fields[f].getName())) {
                    try {
                        // setAccessible lifts Java access checks so the private value can be read;
                        // an IllegalAccessException is reported as null.
                        fields[f].setAccessible(true);
                        return fields[f].get(o);
                    } catch (IllegalAccessException e) {
                        return null;
                    };
                };
            };
            return null;
        }

        private static String csvField(String v)
        {
            // Values go through unchanged, null included, unless they contain a comma, quote, CR
            // or LF. For example, a"b,c becomes "a""b,c", with the whole value quoted and the
            // inner quote doubled.
            if (v == null || (v.IndexOf(',') < 0 && v.IndexOf('"') < 0 && v.IndexOf('\n') < 0 && v.IndexOf('\r') < 0))
                return v;
            return "\"" + v.Replace("\"", "\"\"") + "\"";
        }

        public override string format(LogRecord record)
        {
            // Any record that is not a UsageLogRecord fails this cast.
            var uRec = (UsageLogRecord) record;
            var s = new StringBuffer();
            var date = new Date();

            date.setTime(record.getMillis());
            s.append(Environment.NewLine);
            s.append(_dateFormat.format(date).Replace(',', " ".ToCharArray()[0]));
            s.append(',');
            s.append(csvField(record.getMessage()));
            s.append(',');
            s.append(csvField(uRec.getOsUserName()));
            s.append(',');
            s.append(csvField(uRec.getUserName()));
            s.append(',');
            s.append(csvField(uRec.getLocation()));
            // Document and search term are appended only when non-empty, so a row has five columns
            // when both are empty and seven when both are present.
            if (false == JTextUtil.IsNullOrEmpty(uRec.getDocumentName())) {
                s.append(',');
                s.append(csvField(uRec.getDocumentName()));
            }
            if (false == JTextUtil.IsNullOrEmpty(uRec.getSearchTerm())) {
                s.append(',');
                s.append(csvField(uRec.getSearchTerm()));
            };
            return s.toString();
        }
    }
}
