using System;
using System.Linq;
using System.Windows.Forms;
using com.daltedor.utils;
using Daltedor.Utils;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Collects the product and environment figures (IHarmony.Statistics) that the start-up
    /// telemetry and the licence status request report.
    /// </summary>
    internal static class StatisticsHandler
    {
        public static void OnInit(HarmonyAddIn addin, IOfficeVersion officeVersion)
        {
            addin.Statistics = new ProductStatistics
            {
                ProductVersion = TextUtil.GetAsmVersion().ToString(),
                OfficeVersion = officeVersion.Version.ToString(),
                OfficeType = officeVersion.OfficeType.ToString(),
                OfficeBitness = addin.Bitness.ToString(),
                OsVersion = Environment.OSVersion,
                OsBitness = Environment.Is64BitOperatingSystem ? Bitness.X64.ToString() : Bitness.X86.ToString(),
                DotNetVersion = Environment.Version.ToString(),
                ScreensStats = Screen.AllScreens.Select(s => new ScreenStatistics
                {
                    Width = s.Bounds.Width,
                    Height = s.Bounds.Height,
                    Primary = s.Primary
                }).ToArray(),
                IsCompatibilityMode = !HarmonyAddIn.IsOutlookMultiMonitorRenderOptimizedMode(officeVersion)
            };
        }
    }
}
