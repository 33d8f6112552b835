using System;
using System.Threading;
using com.daltedor.utils.ui;
using Daltedor.Native;
using Xunit;

namespace Harmony.Tests.Native
{
    // The web factory's helper thread, where the add-in's browser dialogs and sign-in open, starts with the first job
    // queued there; two jobs (a share dialog and a sign-in) may be queued at once while it is not started yet.
    public class WebHelperServerTests
    {
        [Fact]
        public void TwoJobsQueuedAtOnceBeforeTheThreadStartedBothRun()
        {
            for (int round = 0; round < 20; round++)
            {
                var server = new WebHelperServer(new IntPtr(DPIUtils.DPI_AWARENESS_CONTEXT_UNAWARE));
                var ran = new CountdownEvent(2);
                var together = new Barrier(2);
                Exception error = null;
                ThreadStart queue = () =>
                {
                    together.SignalAndWait();
                    try { server.BeginInvoke(() => ran.Signal()); }
                    catch (Exception e) { error = e; }
                };
                Thread first = new Thread(queue), second = new Thread(queue);
                first.Start();
                second.Start();
                Assert.True(first.Join(10000) && second.Join(10000));
                Assert.Null(error);
                Assert.True(ran.Wait(10000));
                server.Exit();
            }
        }
    }
}
