/*
 * Holds the data for a licensable feature. BaseFeatureInfo carries its code, description, public
 * key and the codes of features it depends on. LicensedFeatureInfo adds license status, expiration
 * date, license type and usage-reporting settings. Neither type validates anything. The
 * parameterless constructors set every string to empty and the dependency list to an empty array,
 * while the others store their arguments as given. DaysToExpiration is the only computed member.
 */
using System;

using com.daltedor.utils;

namespace com.daltedor.license
{
    public class BaseFeatureInfo
    {
        #region fields

        private string _Description;
        private string _Code;
        private string _PublicKey;
        private string[] _DependsOnFeatures;

        #endregion fields

        /// <summary>
        /// Stores arguments unchecked, so a null dependFeaturesCodes stays null instead of becoming
        /// the empty array the parameterless constructor gives.
        /// </summary>
        public BaseFeatureInfo(string featureCode, string featureDescr, string publicKey, string[] dependFeaturesCodes)
        {
            Code = featureCode;
            Description = featureDescr;
            PublicKey = publicKey;
            DependsOnFeatures = dependFeaturesCodes;
        }

        public BaseFeatureInfo()
        {
            DependsOnFeatures = new string[0];
            PublicKey = string.Empty;
            Code = string.Empty;
            Description = string.Empty;
        }

        #region properties

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string PublicKey
        {
            get { return _PublicKey; }
            set { _PublicKey = value; }
        }

        public string[] DependsOnFeatures
        {
            get { return _DependsOnFeatures; }
            set { _DependsOnFeatures = value; }
        }

        #endregion properties
    }

    public class LicensedFeatureInfo : BaseFeatureInfo
    {
        #region fields
        private LicenseStatus _Status; 
        private DateTime _ExpirationDate;
        private LicenseType _Type;
        /// <summary>
        /// Only the eight-argument constructor sets the usage fields; other constructors leave this
        /// at 0 and the email at null.
        /// </summary>
        private int _UsageSendInterval;
        private string _UsageSendEmail;
        #endregion fields

        /// <summary>
        /// Chains to the five-argument constructor first, so Status is Ok and Type is Enterprise
        /// before eval can switch Type to Evaluation.
        /// </summary>
        public LicensedFeatureInfo(string featureCode, string featureDescr, DateTime expDate, string publicKey, string[] arrDependFeaturesCodesParam, bool eval, string usageEmail, int usageInterval)
            : this(featureCode, featureDescr, expDate, publicKey, arrDependFeaturesCodesParam)
        {
            if (eval)
            {
                Type = LicenseType.Evaluation;
            }
            UsageSendEmail = usageEmail;
            UsageSendInterval = usageInterval;
        }
        public LicensedFeatureInfo(string featureCode, string featureDescr, DateTime expDate, string publicKey, string[] arrDependFeaturesCodesParam)             
            : base(featureCode, featureDescr, publicKey, arrDependFeaturesCodesParam)
        {
            Status = LicenseStatus.Ok;
            Type = LicenseType.Enterprise;
            ExpirationDate = expDate;

        }
        /// <summary>
        /// Subtracts today's midnight and keeps whole days, truncating toward zero: 2 days 6 hours
        /// ahead gives 2, and 1 day 6 hours past gives -1.
        /// </summary>
        public int DaysToExpiration()
        {
            return ExpirationDate.Subtract(DateTime.Today).Days;
        }
        /// <summary>
        /// With ExpirationDate at DateTime.MinValue, DaysToExpiration returns a large negative
        /// count for instances built this way.
        /// </summary>
        public LicensedFeatureInfo() : base()
        {
            Status = LicenseStatus.Ok;
            Type = LicenseType.Enterprise;
            ExpirationDate = DateTime.MinValue;
        }

        #region properties

        public LicenseStatus Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public DateTime ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }

        public LicenseType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public int UsageSendInterval
        {
            get { return _UsageSendInterval; }
            set { _UsageSendInterval = value; }
        }

        public string UsageSendEmail
        {
            get { return _UsageSendEmail; }
            set { _UsageSendEmail = value; }
        }
        #endregion properties
    }
}
