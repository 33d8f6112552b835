/*
 * Sends log4net events to Logz.io and adds machine and product details to each one. The
 * constructor sets up the base appender from IHarmonyConfiguration settings and stores bitness,
 * OS, .NET and assembly versions once in fields. ExtendValues then copies those fields, plus
 * settings read fresh on each call, into the values dictionary. FilterEvent lets an event through
 * only when cloud logs are enabled and the base filter accepts it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using log4net.Core;
using Logzio.DotNet.Log4net;
using com.daltedor.configurations;
using com.daltedor.utils;

namespace Daltedor.LogsToCloud
{
    /// <summary>
    /// Logz.io LogzioAppender for .NET &amp; Log4Net library. This class extend the base appender, and overrides
    /// for collecting Harmony's parameters and logging with decent configuration arguments.
    /// </summary>
    public class HarmonyLogzioAppender : LogzioAppender
    {
        /// <summary>
        /// Filled once in the constructor and reused for every event.
        /// </summary>
        private string OfficeBitness;
        private string OsVersion;
        private string DotNetVersion;
        private string DesktopVersion;

		public HarmonyLogzioAppender()
		{
            AddToken(IHarmonyConfiguration.LogzioToken.getValue());
            AddType("log4net");
            AddListenerUrl(IHarmonyConfiguration.LogzioEndpoint.getValue());
            AddGzip(true);
            AddDebug(false);
            // A proxy is added only when one is configured.
            if (IHarmonyConfiguration.LogzioProxy.notEmpty())
                AddProxyAddress(IHarmonyConfiguration.LogzioProxy.getValue());

            // Takes the product version from the file of the loaded mscorlib assembly.
            string dotnetVersion = AppDomain.CurrentDomain.GetAssemblies().Where(asm => asm.GetName().Name == "mscorlib")
                .Select(asm => System.Diagnostics.FileVersionInfo.GetVersionInfo(asm.Location).ProductVersion).FirstOrDefault();
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so a size of 4 gives
            // "X86".
            OfficeBitness = IntPtr.Size == 8 ? "X64" : "X86";
            OsVersion = Environment.OSVersion.ToString();
            DotNetVersion = dotnetVersion.ToString();
            DesktopVersion = typeof(HarmonyLogzioAppender).Assembly.GetName().Version.ToString();

            // TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

		protected override bool FilterEvent(LoggingEvent loggingEvent)
		{
            // The setting is checked for each event, so a change takes effect without a new
            // appender. When it is off, the && skips the base filter.
            return IHarmonyConfiguration.EnableCloudLogs.isTrue() && base.FilterEvent(loggingEvent);
		}

		protected override void ExtendValues(LoggingEvent loggingEvent, Dictionary<string, Object> values)
		{
            // The Email key is written only when an encoded value is configured.
            if (IHarmonyConfiguration.HarmonyEncodedEmail.notEmpty())
                values["Email"] = com.daltedor.utils.Utils.DecodedEmail(IHarmonyConfiguration.HarmonyEncodedEmail.getValue());
            values["OfficeBitness"] = OfficeBitness;
            values["OsVersion"] = OsVersion;
            values["DotNetVersion"] = DotNetVersion;
            // These settings are read again on every event, unlike the cached fields.
            values["OfficeVersion"] = IHarmonyConfiguration.OfficeVersion.getValue();
            values["DesktopEdition"] = IHarmonyConfiguration.DesktopEdition.getValue();
            values["DesktopVersion"] = DesktopVersion;
            values["ObvaroLanguage"] = IHarmonyConfiguration.ObvaroLanguage.getValue();
        }
	}
}
