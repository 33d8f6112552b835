/*
 * Declares the settings that drive test runs: one top-level SidebarTestMode switch and a group of
 * entries derived from it.
 */
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    public class UnitTestConfiguration : BaseConfigurationElement<UnitTestConfiguration>
    {
		/// <summary>
		/// The only cached entry here. Every entry below is derived from this field, so it must
		/// stay declared first: static initializers run in textual order, and a null parent would
		/// throw.
		/// </summary>
		public static readonly UnitTestConfiguration SidebarTestMode = Create("SidebarTestMode", false).Cache();
		/// <summary>
		/// Children are built with KeyCreate, not the PropCreate used by the other configuration
		/// classes. Only RunClearTests and OutlookTestResults are given values beyond their names.
		/// </summary>
		public static readonly UnitTestConfiguration RunClearTests = SidebarTestMode.KeyCreate("RunClearTests", true);
		public static readonly UnitTestConfiguration UnitTestSuite = SidebarTestMode.KeyCreate("UnitTestSuite");
		public static readonly UnitTestConfiguration OutlookTestResults = SidebarTestMode.KeyCreate("OutlookTestResults", "C:\\TestResults.xml");

		public static readonly UnitTestConfiguration TestRunnerDll = SidebarTestMode.KeyCreate("TestRunnerDll");
		public static readonly UnitTestConfiguration CurrentRunningTest = SidebarTestMode.KeyCreate("CurrentRunningTest");
		public static readonly UnitTestConfiguration NUnitInstall = SidebarTestMode.KeyCreate("NUnitInstall");
		public static readonly UnitTestConfiguration ChooseTests = SidebarTestMode.KeyCreate("ChooseTests");
		public static readonly UnitTestConfiguration TestsType = SidebarTestMode.KeyCreate("TestsType");
		public static readonly UnitTestConfiguration RepeatTests = SidebarTestMode.KeyCreate("RepeatTests");
		public static readonly UnitTestConfiguration StartTestsWhenSidebarInitProp = SidebarTestMode.KeyCreate("StartTestsWhenSidebarInitProp");
		public static readonly UnitTestConfiguration SitesIgnore = SidebarTestMode.KeyCreate("SitesIgnore");
		public static readonly UnitTestConfiguration RunningTestReport = SidebarTestMode.KeyCreate("RunningTestReport");
	}



}
