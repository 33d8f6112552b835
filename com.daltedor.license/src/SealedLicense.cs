/*
 * Represents one feature license that is stored in a text license file as a sealed block following
 * a marker line. The field-taking constructor builds the feature info, and Seal copies it into a
 * fresh SealedBlock signed with a private key and prefixed by the marker. The StreamReader
 * constructor skips lines up to the marker, lets SealedBlock parse the rest, and fills the feature
 * info from the block's entries. IsValid checks the required fields and then leaves the signature
 * check to the block with a public key. Expiration dates are written as en-US text, with "never"
 * for the maximum date.
 */
using System;
using System.IO;
using com.daltedor.utils;

namespace com.daltedor.license
{
    public class SealedLicense 
    {
        // placed in a license file before the license block
        private const string LICENSE_BLOCK_MARKER = "[LicenseBlock]";

        // license block entries
        private const string _ID_ = "ID";

        private const string _FEATURE_CODE_ = "Feature Code";
        private const string _FEATURE_DESCR_ = "Feature Description";
        private const string _FEATURE_KEY_ = "Feature Key";
        private const string _EXP_DATE_ = "Expiration date";
        private const string _DEPENDS_ON_ = "DependsOn";
        private const string _NEVER_EXPIRES = "never";
        private const string _EVALUATION_ = "Evaluation";
        private const string _USAGE_EMAIL = "email";
        private const string _USAGE_INTERVAL = "send interval";

        /// <summary>
        /// DateTime.MaxValue marks a license with no expiration; GetTextFromExpDate writes it as
        /// "never" and GetExpDateFromText maps that text back.
        /// </summary>
        public static readonly DateTime NEVER_EXPIRES_DATE = DateTime.MaxValue;

        private const string TRUE_STR = "true";
        private const string FALSE_STR = "false";

        private readonly string _id;
        private readonly LicensedFeatureInfo _lfi;
        private SealedBlock _lb;


        public SealedLicense(string id, DateTime date, string featureCode, string featureDescr, string featureKey, string[] dependFeaturesCodes, bool evaluation, string usageEmail, int usageInterval)
        {
            _lfi = new LicensedFeatureInfo(featureCode, featureDescr, date, featureKey, dependFeaturesCodes, evaluation, usageEmail, usageInterval);
            _id = id;
        }

        /// <summary>
        /// Returns false without checking the signature if the code is empty, the description or
        /// key is null, or the date failed to parse (MinValue); otherwise the block's own check
        /// against the public key decides.
        /// </summary>
        public bool IsValid(string publicKey)
        {        

            if (String.IsNullOrEmpty(_lfi.Code)
                || _lfi.Description == null
                || _lfi.PublicKey == null
                || _lfi.ExpirationDate == DateTime.MinValue)
                return false;

            return _lb.IsValid(publicKey);
        }

        public SealedLicense(StreamReader sr)
        {
            _lfi = new LicensedFeatureInfo();

            bool foundMarker = false;
            // Peek returns -1 at end of stream; lines before the marker are discarded, so the
            // reader is left just after the marker line for SealedBlock to read.
            while (!foundMarker && sr.Peek() != -1)
            {
                string line = sr.ReadLine();
                foundMarker = line == LICENSE_BLOCK_MARKER;
            }

            // With no marker the feature info keeps the values from its parameterless constructor.
            if (!foundMarker)
                return;

            _lb = new SealedBlock(sr);

            // A missing feature code becomes the empty string, which IsValid rejects.
            _lfi.Code = _lb[_FEATURE_CODE_] ?? String.Empty;
            _lfi.Description = _lb[_FEATURE_DESCR_];
            _lfi.PublicKey = _lb[_FEATURE_KEY_];
            _lfi.DependsOnFeatures = _lb.GetMultiValue(_DEPENDS_ON_);
            // A missing or unparseable date comes back as DateTime.MinValue, since DateTime.Parse
            // throws on both and the exception is caught.
            _lfi.ExpirationDate = GetExpDateFromText(_lb[_EXP_DATE_]);
            _lfi.Type = GetLicenseTypeFromText(_lb[_EVALUATION_]);
            
            _lfi.UsageSendEmail = _lb[_USAGE_EMAIL];
            
            int interval;
            // If the interval entry does not parse as an integer, the info keeps its existing
            // interval.
            if (CultureUtils.InvTryParse(_lb[_USAGE_INTERVAL], out interval))
                    _lfi.UsageSendInterval = interval;
            _lfi.UsageSendEmail = _lb[_USAGE_EMAIL];

        }

        private static LicenseType GetLicenseTypeFromText(string evaluation)
        {
            return Utils.IsTrue(evaluation)?LicenseType.Evaluation : LicenseType.Enterprise;
        }

        private static string GetTextFromLicenseType(LicenseType type)
        {
            return type == LicenseType.Evaluation ? TRUE_STR : FALSE_STR;
        }
        public static DateTime GetExpDateFromText(string strDate)
        {
            // Only the exact lowercase text "never" is treated as no expiration.
            if (strDate == _NEVER_EXPIRES)
                return NEVER_EXPIRES_DATE;

            try
            {
                System.IFormatProvider cultureProvider = new System.Globalization.CultureInfo("en-US", false);
                // Taking .Date drops any time of day in the text, so the license lasts until
                // midnight at the start of that day.
                return DateTime.Parse(strDate, cultureProvider).Date;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        public static string GetTextFromExpDate(DateTime expDate)
        {
            if (expDate == NEVER_EXPIRES_DATE)
                return _NEVER_EXPIRES;

            try
            {
                System.IFormatProvider cultureProvider = new System.Globalization.CultureInfo("en-US", false);
                // The en-US general format includes a time, which GetExpDateFromText parses with
                // the same culture and then truncates.
                return expDate.ToString(cultureProvider);
            }
            catch (Exception)
            {
                return "Invalid";
            }
        }

        public string Seal(string privateKey)
        {
            // The marker sits alone on its own CRLF-delimited line, so the reader's whole-line
            // comparison can find it.
            string res = string.Format("\r\n{0}\r\n\r\n", LICENSE_BLOCK_MARKER);

            // A new block each time means sealing again never carries over entries from an earlier
            // seal.
            _lb = new SealedBlock();

            _lb[_ID_] = _id;
            _lb[_EXP_DATE_] = GetTextFromExpDate(_lfi.ExpirationDate);
            _lb[_FEATURE_CODE_] = _lfi.Code;
            _lb[_FEATURE_DESCR_] = _lfi.Description;
            _lb[_FEATURE_KEY_] = _lfi.PublicKey;
            _lb.SetMultiValue(_DEPENDS_ON_, _lfi.DependsOnFeatures);
            
            // The evaluation entry is written only for evaluation licenses; other licenses leave
            // it out.
            if (_lfi.Type == LicenseType.Evaluation)
                _lb[_EVALUATION_]  = GetTextFromLicenseType(_lfi.Type);

            // Usage entries are written only for a positive interval, so zero or a negative value
            // omits both the interval and the email.
            if (_lfi.UsageSendInterval > 0)
            {
                _lb[_USAGE_INTERVAL] = _lfi.UsageSendInterval.ToString();
                _lb[_USAGE_EMAIL] = _lfi.UsageSendEmail;
            }

            res += _lb.Seal(privateKey);
            return res;
        }

        public string Id
        {
            get { return _id; }
        }

        public LicensedFeatureInfo Info
        {
            get { return _lfi; }
        }
    }
}
