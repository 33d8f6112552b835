/*
 * Holds the immutable outcome of a licence check: days to expiry, the expired, evaluation,
 * permanent and success flags, an error message, and usage-log settings. Every public constructor
 * and static factory passes a fixed combination of flags to the private constructor, so each case
 * has one shape. enableEnterpriseContent logs the flags and returns true only when the check
 * succeeded and has not expired. The other methods return stored fields unchanged.
 */
using java.util.logging;
using com.daltedor.common;
using com.daltedor.license;

namespace com.daltedor.sharepoint.sidebar
{
    public class LicenseResults
    {
        /// <summary>
        /// Taken as given by each constructor: 0 for error results, 10 for the free licence.
        /// </summary>
        private readonly int _daysToExpire;

        private readonly bool _expired;

        private readonly string _errorMessage;

        private readonly bool _evaluation;

        private readonly bool _permenent;

        private readonly bool _success;

        private readonly string _usageLogRecepientEmail;

        private readonly int _usageLogSendingInterval;

        private static readonly Logger Log = Logger.getLogger(typeof(LicenseResults).FullName);

        /// <summary>
        /// The only place the fields are assigned; they are readonly, so a result cannot change
        /// after construction.
        /// </summary>
        private LicenseResults(int daysToExpire, bool expired, string errorMessage, bool evaluation, bool permanent, bool success, string usageLogRecipientEmail, int usageLogSendingInterval)
        {
            this._daysToExpire = daysToExpire;
            this._expired = expired;
            this._errorMessage = errorMessage;
            this._evaluation = evaluation;
            this._permenent = permanent;
            this._success = success;
            this._usageLogRecepientEmail = usageLogRecipientEmail;
            this._usageLogSendingInterval = usageLogSendingInterval;
        }

        /// <summary>
        /// Success and not expired. Evaluation and permanent are opposites here, so exactly one is
        /// set, depending on whether Type equals LicenseType.Evaluation. Days and usage-log
        /// settings come from the feature info.
        /// </summary>
        public LicenseResults(LicensedFeatureInfo licencedFeatureInfo)
            : this(licencedFeatureInfo.DaysToExpiration(), false, "", (licencedFeatureInfo.Type == LicenseType.Evaluation), (licencedFeatureInfo.Type != LicenseType.Evaluation), true, licencedFeatureInfo.UsageSendEmail, licencedFeatureInfo.UsageSendInterval)
        {
        }

        /// <summary>
        /// A failed check: success is false, so enableEnterpriseContent returns false. Days and
        /// interval are 0 and the recipient email is empty.
        /// </summary>
        public LicenseResults(string errorMessage)
            : this(0, false, errorMessage, false, false, false, "", 0)
        {
        }

        /// <summary>
        /// An evaluation licence file within its period: the check succeeds and has not expired;
        /// evaluation tells whether it is an evaluation of the enterprise edition.
        /// </summary>
        public LicenseResults(int daysToExpire, bool evaluation)
            : this(daysToExpire, false, "", evaluation, false, true, "", 0)
        {
        }

        /// <summary>
        /// A licence past its expiry date: like getExpiredLicense, the check succeeds with the
        /// expired flag set, and the message tells why enterprise content is off.
        /// </summary>
        public LicenseResults(int daysToExpire, string errorMessage, bool evaluation)
            : this(daysToExpire, true, errorMessage, evaluation, false, true, "", 0)
        {
        }

        public virtual bool enableEnterpriseContent()
        {
            Log.fine(JTextUtil.format("Succes: {0}, Permanent: {1}, Evaluation: {2}, Expired {3}", new object[] { java.lang.Boolean.valueOf(this._success), java.lang.Boolean.valueOf(this._permenent), java.lang.Boolean.valueOf(this._evaluation), java.lang.Boolean.valueOf(this._expired) }));
            // Example: getExpiredLicense gives success true and expired true, so this returns
            // false. The error constructor gives success false, so it also returns false.
            return this._success && !this._expired;
        }

        public virtual int getDaysToExpire()
        {
            return this._daysToExpire;
        }

        public virtual bool isPermanent()
        {
            return this._permenent;
        }

        public virtual string getErrorMessage()
        {
            return this._errorMessage;
        }

        public virtual string getUsageLogRecipientEmail()
        {
            return this._usageLogRecepientEmail;
        }

        public virtual int getUsageLogSendingInterval()
        {
            return this._usageLogSendingInterval;
        }

        public virtual bool isExpired()
        {
            return this._expired;
        }

        public virtual bool isEvaluation()
        {
            return this._evaluation;
        }

        public virtual bool isSuccess()
        {
            return this._success;
        }

        /// <summary>
        /// Marks the result as an evaluation, while the overload below lets the caller choose. Both
        /// succeed with expired set, so enterprise content stays off.
        /// </summary>
        public static LicenseResults getExpiredLicense(int daysToExpire)
        {
            return new LicenseResults(daysToExpire, true, "", true, false, true, "", 0);
        }

        public static LicenseResults getExpiredLicense(int daysToExpire, bool evaluation)
        {
            return new LicenseResults(daysToExpire, true, "", evaluation, false, true, "", 0);
        }

        /// <summary>
        /// Succeeds and is not expired, with neither evaluation nor permanent set, so
        /// enableEnterpriseContent returns true.
        /// </summary>
        public static LicenseResults getFreeLicense()
        {
            return new LicenseResults(10, false, "", false, false, true, "", 0);
        }
    }
}
