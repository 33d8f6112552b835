using System.Diagnostics;
using System.IO;
using com.daltedor.configurations;
using Microsoft.Office.Core;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// QA ribbon button, shown only in sidebar test mode: opens the Outlook-side test results.
    /// </summary>
    internal class UnitTestsButton : RibbonButtonBase
    {
        public UnitTestsButton(HarmonyAddIn harmony, string id)
            : base(harmony, id)
        {
            _label = "Unit Tests";
        }

        public override bool GetVisible(IRibbonControl control)
        {
            return UnitTestConfiguration.SidebarTestMode.isTrue();
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            var results = UnitTestConfiguration.OutlookTestResults.getValue();
            if (File.Exists(results))
                Process.Start(results);
        }

        public override UsageInfo GetUsageInfoVisibility()
        {
            return null;
        }
    }
}
