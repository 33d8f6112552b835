namespace com.daltedor.usagelogs
{
    using com.daltedor.configurations;
    using com.daltedor.utils;
    using Mixpanel;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading;

    public static partial class MixpanelGate
    {
        /// <summary>
        /// Opens the gate for one user: the scheduler runs on its own background thread, the
        /// Intercom contact is set up as the first queued task, and the client posts through Post.
        /// The super properties go with every event.
        /// </summary>
        public static void Init(IWebProxy proxy, string email, IDictionary<string, object> superProps)
        {
            _proxy = proxy;
            _userEmail = email;
            _scheduler = new QueuedTasksScheduler();
            new Thread(_scheduler.runTasks) { IsBackground = true, Name = "Mixpanel" }.Start();
            schedule("Init", () => _intercom = new IntercomWrapper(email, proxy, superProps));
            _theClient = new MixpanelClient(UsageConfiguration.MixpanelToken.getValue(), new MixpanelConfig { HttpPostFn = Post }, superProps);
        }
    }
}
