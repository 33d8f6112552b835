/*
 * Derives licensing decisions from stored flags and DaysToExpire: a downgraded, non-evaluation
 * license gets a 30-day grace window, during which enterprise content still shows, and is disabled
 * after it.
 */
using System;
namespace Daltedor.Harmony.AddIn
{
    public class ProductLicenseInformation
    {
        public const int GracePeriodOfExpiredSubscriptionLicense = 30;

        public bool IsProdcutLicensed { get; set; }

        public int DaysToExpire { get; set; }

        public bool IsEvaluationLicense { get; set; }

        public bool IsDowngraded { get; set; }

        public bool ShouldBeDisabled()
        {
            return IsDowngraded && !IsEvaluationLicense && !InGracePeriod;
        }

        public DateTime GraceExpirationDate
        {
            get { return DateTime.Today.AddDays(GracePeriodOfExpiredSubscriptionLicense + DaysToExpire); }
        }

        public bool ShowEnterpriseContent
        {
            get { return (IsProdcutLicensed || InGracePeriod); }
        }

        public bool InGracePeriod
        {
            // Negative DaysToExpire counts days since expiry: -10 gives 10 < 30, so still in
            // grace; -30 gives 30 < 30, which is false.
            get { return IsDowngraded && !IsEvaluationLicense && -DaysToExpire < GracePeriodOfExpiredSubscriptionLicense; }
        }
    }
}
