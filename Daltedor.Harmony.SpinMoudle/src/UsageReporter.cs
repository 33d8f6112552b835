/*
 * Sends usage counters and install details to a license REST service and keeps the license status
 * it returns. The constructor starts a background thread for an unforced report, and callers can
 * force another one later. Each usage email is tried in turn until the service answers with
 * something other than invalid, or until a connectivity error stops the loop. A non-invalid answer
 * is saved to config and the local counters are cleared.
 */
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.utils;
using log4net;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Utils;
using Daltedor.Utils;

namespace Daltedor.Harmony.SpinMoudle
{
	public class UsageReporter : IUsageReporter
	{
		internal readonly IRegistrationManager RegistrationManager;
		internal readonly IHarmony Addin;
		private LicenseStatusEnum _status;

		public UsageReporter(IHarmony addin, IRegistrationManager registrationManager)
		{
			RegistrationManager = registrationManager;
			Addin = addin;
			// The report runs on its own thread, so construction does not wait for the network
			// call.
			Localize.CreateThread(new ThreadStart(() => Report(false))).Start();
		}

		internal LicenseBlockTester CreateLicenseBlockTester(SpinControl spinControl)
		{
			return new LicenseBlockTester(this, spinControl);
		}

		private static readonly ILog Log = LogManager.GetLogger(typeof(UsageReporter));

		public void Report(bool force)
		{
			// Only one report runs at a time on this instance, so reading and clearing the
			// counters cannot overlap.
			lock (this) //for one thread doing at any given moment
			{
				if (!HarmonyConfig.RestServiceEnabled)
					return;

				if (!force)
				{
					// A null status means no report has been made yet, so the call goes ahead; a
					// connectivityerror status also allows a retry.
					if (_status != null && _status != LicenseStatusEnum.connectivityerror)
						return;
				}
				var productName = ProductUtils.ProdcutNameForSharepoint;
				var allUsageEmails = MailUtils.GetUsageCurrentEmails(Addin);
				var installGuid = RegistrationManager.InstallGuid;
				var totalCounts = UsageConfiguration.GetOldCountersSum();
				var linksGenerated = UsageConfiguration.GetUsageConfig(UsageInfo.LinksGenerated).GetValue() ?? "0";
				var colonDelimitedUsageData = UsageConfiguration.GetColonDelimitedUsageData();
				// With no emails, status stays null and _status is reset to null, so the next
				// unforced call tries again.
				LicenseStatusEnum status = null;
				foreach (var email in allUsageEmails)
				{
					status = new LicenseValidationRestService(HarmonyConfig.EntRestServiceURl, email, productName,
												   TextUtil.GetAsmVersion().ToString(),
												   !HarmonyConfig.IsEnterprise,
												   installGuid, totalCounts, linksGenerated,
												   colonDelimitedUsageData, Addin.Statistics).GetLicenseStatus();

					Log.DebugFormat(
						"IP Server: url={0}, email={1}, productName={2}, asmversion={3}, result={4}",
						HarmonyConfig.EntRestServiceURl, email, productName, TextUtil.GetAsmVersion(), status);

					if (status == LicenseStatusEnum.connectivityerror)
					{
						break; // cancel anothers' tries
					}
					
					if (status != LicenseStatusEnum.invalid)
					{
						HarmonyConfig.EnterpriseStatus = status.ToString();
						SpinControl.SetEncodedEmail(email);
						
						// Counters are cleared only after an accepted answer, so they are kept for
						// later if every email is invalid.
						UsageConfiguration.ClearAll();
						break;
					}

				}
				_status = status;
			}

		}
	}

}
