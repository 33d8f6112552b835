/*
 * Context-menu ribbon button that opens a link from the current message in the add-in's sidebar.
 * For an inspector the link comes from the item's Word editor; for an explorer it comes from the
 * inline response editor, and only when exactly one item is selected. Links whose host ends with
 * protection.outlook.com are replaced by their url query value. GetVisible shows the button only
 * when a link is found, does not match RestrictedModernLinks and passes the window's
 * LinkValidator; OnAction then normalizes that link and navigates the interceptor to it. Label and
 * image come from branding settings when set, otherwise from built-in resources.
 */
using System;
using System.Drawing;
using Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using com.daltedor.configurations;
using com.daltedor.utils;
using Daltedor.Harmony.Utils;
using Daltedor.Native;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Open in Obvaro context menu
    /// </summary>
    public class OpenInObvaroContextMenu : RibbonButtonBase
    {
        /// <summary>
        /// Open in Obvaro context menu constructor
        /// </summary>
        /// <param name="harmony">Harmony instance</param>
        /// <param name="id">Action id</param>
        public OpenInObvaroContextMenu(IHarmony harmony, string id) : base(harmony, id)
        {
        }

        /// <summary>
        /// On/off UI button handler.
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <param name="pressed">Button state: true for on, false for off.</param>
        public override void OnAction(Office.IRibbonControl control, bool pressed)
        {
            string link;

            if (control.Context is Inspector)
            {
                var inspector = control.Context as Inspector;

                var outlookWindow = _harmony.GetOutlookWindow(inspector);
                if (outlookWindow == null)
                    return;

                // Only windows managed as InspectorInterceptor are handled; any other window ends
                // the action silently.
                var explorer = outlookWindow as InspectorInterceptor;
                if (explorer == null)
                    return;

                link = GetLinkFromInspector(inspector, outlookWindow);

                // The sidebar is switched to Normal and the session is waited on, so navigation
                // happens only after the session has initialized.
                explorer.SetSidebarMode(SidebarMode.Normal);

                outlookWindow.CurrentSession.WaitUntilInitialized();
                explorer.NavigateTo(link.normalizeUrl(true, false, true), UsageInfo.OpenLinkInObvaroInspector);
            }
            else if (control.Context is Explorer)
            {
                var explorer2 = control.Context as Explorer;

                var outlookWindow = _harmony.GetOutlookWindow(explorer2);
                if (outlookWindow == null)
                    return;

                var explorer = outlookWindow as ExplorerInterceptor;
                if (explorer == null)
                    return;

                // GetLinkFromExplorer returns null unless exactly one item is selected.
                link = GetLinkFromExplorer(control.Context as Explorer, explorer);

                explorer.SetSidebarMode(SidebarMode.Normal);

                outlookWindow.CurrentSession.WaitUntilInitialized();
                explorer.NavigateTo(link.normalizeUrl(true, false, true), UsageInfo.OpenLinkInObvaroExplorer);
            }
        }

        /// <summary>
        /// Usage information visibility condition.
        /// </summary>
        public override UsageInfo GetUsageInfoVisibility()
        {
            return UsageInfo.OpenLinkInObvaroVisiblility;
        }

        /// <summary>
        /// Get visible state of the given control
        /// </summary>
        /// <param name="control">Ribbon control</param>
        public override bool GetVisible(Office.IRibbonControl control)
        {
            string link = null;
            // References saved into disp while testing the context type are released when the
            // block ends.
            using (var disp = new RefDisposer())
            {
                if (control.Context.RefSave(disp) is Inspector)
                {
                    var inspector = control.Context as Inspector;

                    var outlookWindow = _harmony.GetOutlookWindow(inspector);
                    if (outlookWindow == null)
                        return false;

                    link = GetLinkFromInspector(inspector, outlookWindow);

                    // Links matching the restricted pattern hide the button before any validation.
                    if (RestrictedModernLinks.Match(link).Success)
                        return false;

                    var explorer = outlookWindow as InspectorInterceptor;
                    return explorer != null && explorer.LinkValidator.IsLinkValid(link.normalizeUrl(true, false, true));
                }

                if (control.Context.RefSave(disp) is Explorer)
                {
                    var explorer2 = control.Context as Explorer;

                    var outlookWindow = _harmony.GetOutlookWindow(explorer2);
                    if (outlookWindow == null)
                        return false;

                    var explorer = outlookWindow as ExplorerInterceptor;
                    link = GetLinkFromExplorer(control.Context as Explorer, explorer);

                    // In the explorer branch a missing link also hides the button.
                    if (link == null || RestrictedModernLinks.Match(link).Success)
                        return false;

                    return explorer != null && explorer.LinkValidator.IsLinkValid(link.normalizeUrl(true, false, true));
                }
            }
            // A context that is neither an inspector nor an explorer hides the button.
            return false;
        }

        /// <summary>
        /// Matches a slash, colon, one letter, colon and slash, then any single character except r
        /// and another slash, ignoring case: /:w:/g/ matches, /:w:/r/ does not.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex RestrictedModernLinks = new System.Text.RegularExpressions.Regex(@"\/:[a-z]:\/[^r]\/", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Get label by the given control
        /// </summary>
        /// <param name="control">Ribbon control</param>
        public override string GetLabel(Office.IRibbonControl control)
        {
            // The branded label is used when configured, otherwise the default text.
            return _bconf.OpenInHarmonyLabel ?? Properties.DisplayStrings.OpenInHarmonyText;
        }

        /// <summary>
        /// Get image by given control
        /// </summary>
        /// <param name="control">Ribbon control</param>
        public override System.Drawing.Image GetImage(Office.IRibbonControl control)
        {
            return _bconf.OpenInHarmonyIcon16x16 ?? Properties.Resources.HarmonyBig;
        }

        protected override bool BrandedImage()
        {

            // True exactly when a branded icon replaces the default image.
            return _bconf.OpenInHarmonyIcon16x16 != null;
        }

        private static string PreProcessLink(string link)
        {
            string fixedLink = null;
            // If the link parses as a URI whose host ends with protection.outlook.com, its url
            // query value replaces it. A link that fails to parse, or an empty value, leaves the
            // original unchanged.
            try
            {
                var uri = new Uri(link);
                if (uri.Host.EndsWithIgnoreCase("protection.outlook.com"))
                    fixedLink = UriQueryBuilder.getParamValue(link, "url");
            }
            catch
            {
            }

            return fixedLink.NotEmpty() ? fixedLink : link;
        }

        private string GetLinkFromExplorer(Explorer explorer, ExplorerInterceptor outlookWindow)
        {
            // The RefDisposer releases the passed explorer and the saved Word editor when the
            // block ends, so the caller's explorer reference is consumed here.
            using (var disp = new RefDisposer(explorer))
            {
                if (explorer.Selection.Count == 1)
                    return PreProcessLink(MailUtils.GetLinkFromWordEditor(
                                              outlookWindow.ActiveInlineResponseWordEditor.RefSave(disp)));
            }
            return null;
        }

        private string GetLinkFromInspector(Inspector inspector, IOutlookWindow outlookWindow)
        {
            // Releases the inspector and its Word editor after the link is read; WordEditor is
            // cast to a Word document.
            using (var disp = new RefDisposer(inspector))
            {
                return PreProcessLink(
                    MailUtils.GetLinkFromWordEditor((Microsoft.Office.Interop.Word.Document)inspector.WordEditor.RefSave(disp)));
            }
        }
    }
}
