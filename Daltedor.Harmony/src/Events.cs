/*
 * Immutable event-argument types that pass data from the add-in to handlers: the sidebar state
 * before a prompt, a new attachments processing session, a clicked link with its usage counter,
 * and license state. Values are set once in each constructor, and the license type derives its
 * flags from the license information on every read.
 */
using System;
using Daltedor.Harmony.AddIn;
using Daltedor.Utils;
using Configurations = com.daltedor.configurations;

namespace Daltedor.Harmony {
    public class BeforePromptingArgs : EventArgs {
        public BeforePromptingArgs(bool sidebarOpened) {
            SidebarOpened = sidebarOpened;
        }

        public bool SidebarOpened { get; private set; }
    }
    public class SessionCreatedArgs : EventArgs {
        public SessionCreatedArgs(IAttachmentsProcessingSession session) {
            Session = session;
        }

        public IAttachmentsProcessingSession Session { get; private set; }
    }
    public class LinkClickedArgs: EventArgs {
        public LinkClickedArgs(string link, Configurations.UsageInfo usageInfo) {
            Link = link;
            UsageInfo = usageInfo;
        }

        public string Link { get; private set; }
        public Configurations.UsageInfo UsageInfo { get; private set; }
    }
    public class LicenseArgs : EventArgs {
        private readonly ProductLicenseInformation _info;
        private readonly IWidgetHost _widgetHost;

        public LicenseArgs(IWidgetHost host, ProductLicenseInformation info) {
            _widgetHost = host;
            _info = info;
        }
        public IWidgetHost WidgetHost {
            get { return _widgetHost; }
        }

        public bool Expired {
            // Zero counts as expired too, so a license with DaysToExpire of 0 already reports
            // Expired.
            get { return _info.DaysToExpire <= 0; }
        }

        public bool IsEvaluation {
            get { return _info.IsEvaluationLicense; }
        }
    }
}
