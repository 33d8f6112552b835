/*
 * Exposes three analytics settings read by key through ProvisionedItem.getValue, with an empty
 * string passed as the base's second argument.
 */
using System;
using com.daltedor.settings;

namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    public class AnalyticsConfiguration : ProvisionedItem
    {
        private const string IntervalKey = "Interval";
        private const string Logfulldocsname = "LogFullDocsName";
        private const string Targetemail = "TargetEmail";

        public AnalyticsConfiguration(ISettingsProvider settings) : base(settings, String.Empty)
        {
        }

        public int Interval
        {
            get
            {
                var str = getValue(IntervalKey);
                int result;
                // A missing or non-numeric value, such as "abc", leaves result at 0.
                int.TryParse(str, out result);
                return result;
            }
        }

        public string LogFullDocsName
        {
            get { return getValue(Logfulldocsname); }
        }

        public string TargetEmail
        {
            get { return getValue(Targetemail); }
        }
    }
}
