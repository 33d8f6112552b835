using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using com.daltedor.configurations;
using Daltedor.Harmony.AddIn.Properties;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Office ribbon side of the add-in: hands Office the ribbon XML for each Outlook window kind
    /// and answers the ribbon callbacks by passing them to the registered ribbon item whose id the
    /// control id is, or starts with followed by "_".
    /// </summary>
    public abstract class RibbonExtensibility : IRibbonExtensibility
    {
        private static readonly Dictionary<string, IRibbonItem> ContextButtons = new Dictionary<string, IRibbonItem>();
        private IRibbonUI _ribbon;

        protected RibbonExtensibility()
        {
            ShouldBeLoaded = true;
        }

        /// <summary>
        /// False once the add-in decided not to run; the ribbon then hides its controls.
        /// </summary>
        public bool ShouldBeLoaded { get; set; }

        public abstract bool IsO2K7 { get; }

        internal abstract InspectorInterceptor GetInterceptor(Inspector inspector);

        public static Dictionary<string, IRibbonItem> GetContextButtons()
        {
            return ContextButtons;
        }

        public void RegisterRibbonItem(IRibbonItem item)
        {
            ContextButtons[item.Id] = item;
        }

        public void Invalidate()
        {
            if (_ribbon != null)
                _ribbon.Invalidate();
        }

        public virtual string GetCustomUI(string ribbonId)
        {
            switch (ribbonId)
            {
                case "Microsoft.Outlook.Explorer":
                    return Resources.Ribbon_Explorer;
                case "Microsoft.Outlook.Mail.Read":
                    return IsO2K7 ? Resources.Ribbon_Read_O2K7 : Resources.Ribbon_Read_O2K10;
                case "Microsoft.Outlook.Mail.Compose":
                    return IsO2K7 ? Resources.Ribbon_NewMail_O2K7 : Resources.Ribbon_NewMail_O2K10;
                case "Microsoft.Outlook.Appointment":
                    return IsO2K7 ? Resources.Ribbon_Appointment_O2K7 : Resources.Ribbon_Appointment_O2K10;
                case "Microsoft.Outlook.MeetingRequest.Read":
                case "Microsoft.Outlook.MeetingRequest.Send":
                    return IsO2K7 ? Resources.Ribbon_Appointment_O2K7 : Resources.Ribbon_Meeting_O2K10;
                default:
                    return string.Empty;
            }
        }

        #region Ribbon callbacks

        public void Ribbon_Load(IRibbonUI ribbon)
        {
            _ribbon = ribbon;
        }

        public virtual Image HarmonyGroup_Image(IRibbonControl control)
        {
            return Resources.HarmonyBig;
        }

        public bool HarmonyGroup_Visible(IRibbonControl control)
        {
            return ShouldBeLoaded;
        }

        public void Button_Action(IRibbonControl control)
        {
            var item = FindItem(control);
            if (item != null)
                item.OnAction(control, false);
        }

        public void Button_Toggle(IRibbonControl control, bool pressed)
        {
            var item = FindItem(control);
            if (item != null)
                item.OnAction(control, pressed);
        }

        public bool Button_Visible(IRibbonControl control)
        {
            var item = FindItem(control);
            if (!ShouldBeLoaded || item == null || !item.GetVisible(control))
                return false;
            UsageConfiguration.Increment(item.GetUsageInfoVisibility());
            return true;
        }

        public bool Button_Enabled(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null && item.GetEnabled(control);
        }

        public bool Button_Pressed(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null && item.GetPressed(control);
        }

        public Image Button_Image(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null ? item.GetImage(control) : null;
        }

        public string Button_Label(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null ? item.GetLabel(control) : string.Empty;
        }

        public string Button_Screentip(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null ? item.GetScreentip(control) : string.Empty;
        }

        public string Button_Supertip(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null ? item.GetSupertip(control) : string.Empty;
        }

        public string Button_Keytip(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null ? item.GetKeytip(control) : string.Empty;
        }

        public string Button_Content(IRibbonControl control)
        {
            var item = FindItem(control);
            return item != null ? item.GetContent(control) : string.Empty;
        }

        #endregion

        /// <summary>
        /// The item registered under the control id itself, or else under the longest id that the
        /// control id starts with followed by "_" (e.g. "SaveMessageMenuButton_Recent_..." goes to
        /// "SaveMessageMenuButton").
        /// </summary>
        internal static IRibbonItem FindItem(IRibbonControl control)
        {
            IRibbonItem item;
            if (ContextButtons.TryGetValue(control.Id, out item))
                return item;
            return ContextButtons.Where(p => control.Id.StartsWith(p.Key + "_"))
                                 .OrderByDescending(p => p.Key.Length)
                                 .Select(p => p.Value)
                                 .FirstOrDefault();
        }
    }
}
