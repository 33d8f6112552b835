/*
 * Handles license messages from the sidebar. GetProductLicenseInformation answers a direct message
 * with the current license state as a comma-separated string. InstallNewLicenseOperation verifies
 * a supplied enterprise license, copies it into the user directory and announces the change before
 * replying success, or replies with an error if verification fails.
 */
using com.daltedor.common;
using java.lang;
using java.util;
namespace com.daltedor.sharepoint.sidebar.messaging
{
	public class LicenseOperation : Object
	{
		public class GetProductLicenseInformation : DirectMessage
		{
			public GetProductLicenseInformation()
			{
			}

			protected internal override string handle(string[] msg)
			{
				LicenseResults licenseResults = LicenseVerification.verifyLicense();
				// Commas are stripped from the day count so it cannot split the comma-separated
				// reply into extra fields.
				string text = String.instancehelper_replaceAll(Integer.toString(licenseResults.getDaysToExpire()), ",", "");
				// Field order is enterprise content enabled, days to expire, evaluation, expired,
				// e.g. true,30,false,false.
				return JTextUtil.format("{0},{1},{2},{3}", new object[4] { Boolean.valueOf(licenseResults.enableEnterpriseContent()), text, Boolean.valueOf(licenseResults.isEvaluation()), Boolean.valueOf(licenseResults.isExpired()) });
			}
		}

		public class InstallNewLicenseOperation : MessageOperation
		{
			public InstallNewLicenseOperation(SideBarViewPart sidebar, IMessage message)
				: base(sidebar, message, 1, 0)
			{
			}

			protected internal override void run()
			{
				base.run();
				string text = getParam(0);
				LicenseResults licenseResults = LicenseVerification.verifyEntLicense(text, true);
				if (licenseResults.isSuccess())
				{
					// Copying and notification happen only after verification succeeds, so a bad
					// license is neither copied nor announced.
					LicenseVerification.copyLicToUserDir(text);
					LicenseVerification.fireLicenseChanged();
					replySuccess();
				}
				else
				{
					replyError(SideBarMessages.LicensePageConfirmDlgLicenseBad);
				}
			}
		}

		public LicenseOperation()
		{
		}
	}
}
