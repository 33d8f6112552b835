using com.daltedor.utils;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// Decides whether a sidebar may run: not when the licence server has disabled this
    /// installation, nor when a free user is no longer allowed to run. The test asks the server
    /// again in the background; the hook shows the licence page on a blocked sidebar.
    /// </summary>
    class LicenseBlockTester : SpinBlockTester
    {
        private readonly UsageReporter _reporter;
        private readonly SpinControl _spinControl;

        public LicenseBlockTester(UsageReporter reporter, SpinControl spinControl)
        {
            _reporter = reporter;
            _spinControl = spinControl;
        }

        public bool IsAllowed
        {
            get { return !_reporter.Addin.IsBlocked && _reporter.RegistrationManager.IsFreeUserAllowedToRun != false; }
        }

        public void RunBlockTest()
        {
            Localize.StartThread("License block test", () =>
            {
                _reporter.Report(false);
                RunHook();
            });
        }

        public void RunHook()
        {
            if (!IsAllowed)
                _spinControl.ShowBlocked();
        }
    }
}
