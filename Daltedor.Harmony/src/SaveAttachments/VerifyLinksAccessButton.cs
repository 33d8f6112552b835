/*
 * Ribbon button shown only when the email configuration enables it. Pressing it runs a link-access
 * check on the item open in the current inspector through the add-in's attachment service, then
 * counts the use in the usage statistics.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using log4net;
using System.Reflection;
using com.daltedor.configurations;

namespace Daltedor.Harmony.SaveAttachments
{
    public class VerifyLinksAccessButton : RibbonButton
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public VerifyLinksAccessButton(IHarmony harmony)
            : base(harmony, "VerifyLinksAccessButton")
        {
            // Each branding value overrides the built-in resource only when it is non-null; the
            // super tip falls back to the same label string.
            _image = _bconf.VerifyLinksAccessIcon16x16 ?? Properties.Resources.VerifyLinkAccess;
            _keyTip = "VLAB";
            _label = _bconf.VerifyLinksAccessLabel ?? Properties.DisplayStrings.VerifyLinksAccessButton_Label;
            _superTip = _bconf.VerifyLinksAccessSuperTip ?? Properties.DisplayStrings.VerifyLinksAccessButton_Label;
        }

        public override bool GetVisible(IRibbonControl control)
        {
            return _econf.ShowVerifyLinksRibbonButton && base.GetVisible(control);
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            using (var inspector = GetInspectorFromControl(control))
            {
                var w = _harmony.GetOutlookWindow(inspector.Item);
                if (w == null)
                    return;

                var session = w.CurrentSession;
                if (session != null)
                {
                    // Order matters here: the sidebar is initialized and the session awaited
                    // before its services are checked.
                    session.MainWindow.InitSidebar();
                    session.WaitUntilInitialized();

                    if (session.ServicesAreAvailabe)
                    {
                        // Uses the active service, or the first one if none is active. A service
                        // that does not implement IAttachmentsService3 makes the press do nothing,
                        // and the usage counter is incremented only after VerifyLinksAccess is
                        // called.
                        var service = (session.ActiveService ?? session.Services[0]) as IAttachmentsService3;
                        if (service != null)
                        {
                            service.VerifyLinksAccess(w.OutlookItem);
                            UsageConfiguration.Increment(UsageInfo.VerifyLinksAccess);
                        }
                    }
                }
            }
        }

        public override UsageInfo GetUsageInfoVisibility()
        {
            return UsageInfo.VerifyLinksAccessVisiblility;
        }
    }
}
