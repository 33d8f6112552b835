/*
 * Decides whether enterprise content is switched on. verifyLicense fetches license results from
 * LicenseVerification and passes them to enableEnterpriseContent, which requires a successful
 * check that also passes notExpired. The outcome is logged at fine level with the result's flags,
 * then returned. An expired license keeps content enabled only inside an embedded window, for
 * non-evaluation licenses, and within a 30-day grace period.
 */
namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class SidebarLicenseVerifer : com.daltedor.common.LicenseVerifer
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static readonly java.util.logging.Logger Log;
		
		/// <summary>
		/// Number of days past expiry during which an expired non-evaluation license in an embedded
		/// window still counts as valid.
		/// </summary>
		private const int GracePeriod = 30;

		[System.Runtime.CompilerServices.SpecialName]
		private static ikvm.@internal.CallerID callerId;

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 98, 151, 147, 111, 111, 111, 111, 246, 58, 235, 72 })]
		public virtual bool enableEnterpriseContent(LicenseResults result)
		{
			// The && short-circuits, so notExpired is consulted only when the check succeeded.
			bool enable = (result.isSuccess() && notExpired(result));
			Log.fine(com.daltedor.common.JTextUtil.format("Succes: {0}, Permanent: {1}, Evaluation: {2}, Expired {3}, Days to expired: {4}\nEnable enterprise content: {5}", new object[] {
				    ((java.lang.Boolean) ((result.isSuccess()) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE)), 
				    ((java.lang.Boolean) ((result.isPermanent()) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE)), 
				    ((java.lang.Boolean) ((result.isEvaluation()) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE)), 
				    ((java.lang.Boolean) ((result.isExpired()) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE)), 
				    ((java.lang.Integer) new java.lang.Integer(result.getDaysToExpire())), 
				    ((java.lang.Boolean) ((enable) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE))
			    }));
			return enable;
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 66, 105, 62 })]
		private bool notExpired(LicenseResults result)
		{
			if (result.isExpired())
			{
				// getDaysToExpire is negative once the license has expired, so it is negated to
				// get days overdue. For example, -10 gives 10, which is below 30, so content stays
				// on; -30 gives 30, which reaches the limit and disables it.
				if (!com.daltedor.common.JUIUtil.EMBEDDED_WINDOW || result.isEvaluation() || -result.getDaysToExpire() >= com.daltedor.sharepoint.sidebar.extensions.SidebarLicenseVerifer.GracePeriod)
					return false;
			}
			return true;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 98, 26 })]
		static SidebarLicenseVerifer()
		{
		    // The logger is named after this class and is created once, when the type is first
		    // used.
		    Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<SidebarLicenseVerifer>.Value.getName(), getCallerId());
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(11)]
		public SidebarLicenseVerifer() : base()
		{
			return;
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 130, 135 })]
		public override bool verifyLicense()
		{
		    // Verification runs again on every call; no result is cached here.
		    LicenseResults v0_0 = com.daltedor.sharepoint.sidebar.LicenseVerification.verifyLicense();
			return enableEnterpriseContent(v0_0);
		}

		internal static ikvm.@internal.CallerID getCallerId()
		{
			// The caller identity is created on the first request and reused afterwards.
			if ((object)callerId == null)
				callerId = new SidebarLicenseVerifer.CallerIdImpl();
			return callerId;
		}

		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
