/*
 * Exposes usage-log analytics settings through one shared instance, built in the static
 * constructor from the application's settings provider and returned by getConfiguration. Reads go
 * through the inherited getValue and getBooleanValue lookups, and writes go through setValue,
 * always as strings. The target email and the sending interval fall back to the license
 * verification result when the provisioned settings give nothing usable. The interval and the
 * full-document-name flag are written in the same string format that their getters parse back.
 */
namespace com.daltedor.sharepoint.sidebar.logging
{
	[global::IKVM.Attributes.SourceFileAttribute(@"AnalyticsConfiguration.java")]
	public class AnalyticsConfiguration : global::com.daltedor.settings.ProvisionedItem
	{
		private const long serialVersionUID = 0L;
		
		/// <summary>
		/// The email has two keys, and getTargetEmail checks UsageLogsEmailDomino before this one.
		/// </summary>
		public const string UsageLogsEmailRegistry = @"TargetEmail";
		
		public const string UsageLogsEmailDomino = @"UsageLogsEmail";
		
		public const string UsageLogsIntervalRegistry = @"Interval";
		
		public const string UsageLogsIntervalDomino = @"UsageLogsInterval";
		
		public const string UsageLogsTargetFolder = @"UsageLogsTargetFolder";
		
		private const string LogFullDocsName = @"LogFullDocsName";
		
		private const string SwtSpy = @"SwtSpy";
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private static global::com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration config;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(37)]
		public static global::com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration getConfiguration()
		{
			return config;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(27)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool getSwtSpyEnabled()
		{
			// Passes false as the fallback, so a missing SwtSpy setting reads as disabled.
			return getBooleanValue(SwtSpy, false);
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 132, 130, 111 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private AnalyticsConfiguration(global::com.daltedor.settings.IMergedSettingsProvider settings) : base((global::com.daltedor.settings.ISettingsProvider)settings, "")
		{
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 120, 130, 141, 156, 98 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int getProvisionedInterval()
		{
			// Reads only the Interval key, which is the same key setInterval writes.
			string interval = getValue(UsageLogsIntervalRegistry);
			try
			{
				return global::java.lang.Integer.parseInt(interval);
			}
			catch (global::System.Exception)
			{
				// A null or non-numeric value such as "abc" makes parseInt throw, so it maps to
				// -1. A stored "15" gives 15.
				return -1;
			}
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 240, 43 })]
		static AnalyticsConfiguration()
		{
			// The provider is cast to IMergedSettingsProvider. If it is some other type, the cast
			// throws and type initialization fails.
			config = new global::com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration((global::com.daltedor.settings.IMergedSettingsProvider)global::com.daltedor.common.Activator.getSettingsProvider());
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		                                                  	{
		                                                  		159, 130, 66, 141, 105, 173, 105, 103, 100,
		                                                  		200
		                                                  	})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getTargetEmail()
		{
			string str = getValue(UsageLogsEmailDomino);
			// An empty value counts as unset here, not just null, so a blank Domino entry still
			// falls through to the registry key.
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(str))
			{
				str = getValue(UsageLogsEmailRegistry);
			}
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(str))
			{
				// Reached only when neither settings key has a value. If verification returns
				// null, the empty or null string is returned unchanged.
				com.daltedor.sharepoint.sidebar.LicenseResults licenseResults =
					com.daltedor.sharepoint.sidebar.LicenseVerification.verifyLicense();
				if ((object)licenseResults != null)
				{
					str = licenseResults.getUsageLogRecipientEmail();
				}
			}
			return str;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 126, 162, 109 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getUsageLogsTargetFolder()
		{
			return getValue(UsageLogsTargetFolder);
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		                                                  	{
		                                                  		159, 124, 98, 136, 101, 103, 100, 168, 151,
		                                                  		98
		                                                  	})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getInterval()
		{
			int num = getProvisionedInterval();
			try
			{
				// Zero, negative values and the -1 parse failure all trigger the license fallback.
				// For example, a stored "0" is replaced by the license's interval.
				if (num <= 0)
				{
					com.daltedor.sharepoint.sidebar.LicenseResults licenseResults =
						com.daltedor.sharepoint.sidebar.LicenseVerification.verifyLicense();
					if ((object)licenseResults != null)
					{
						// The license value is returned as is, even if it is not positive.
						num = licenseResults.getUsageLogSendingInterval();
					}
				}
				return num;
			}
			catch (global::System.Exception)
			{
				// Any exception from license verification or its getter yields -1 instead of
				// propagating.
				return -1;
			}
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 117, 98, 116 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setInterval(int interval)
		{
			// Stored as a decimal string, for example 30 becomes "30", which
			// getProvisionedInterval parses back.
			setValue(UsageLogsIntervalRegistry, global::java.lang.String.valueOf(interval));
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(106)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isLogFullDocsName()
		{
			// Only the exact string "1" means true. A missing value, "true" or "0" all give false.
			return global::java.lang.String.instancehelper_equals("1", getValue(LogFullDocsName));
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 115, 161, 67, 116 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLogFullDocsName(bool val)
		{
			// Writes "1" or "0", the form that isLogFullDocsName checks for.
			int num = (val ? 1 : 0);
			setValue(LogFullDocsName, global::java.lang.String.valueOf(num));
		}
	}
}
