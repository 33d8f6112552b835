using System;
using Microsoft.Office.Core;
using com.daltedor.configurations;
using com.daltedor.utils;
using Daltedor.Harmony.Utils;
using Daltedor.Native;

namespace Daltedor.Harmony.SaveAttachments
{
    /// <summary>
    /// Ribbon button that shows where the current item was saved (the location marked on it) in a
    /// popup whose link opens that location in the sidebar.
    /// </summary>
    public class ShowLocationButton : RibbonButton
    {
        public ShowLocationButton(IHarmony harmony)
            : base(harmony, "ShowLocationButton")
        {
            _image = _bconf.ShowLocationIcon16x16 ?? Properties.Resources.SavedLocation;
            _keyTip = "SL";
            _label = _bconf.ShowLocationLabel ?? Properties.DisplayStrings.ShowLocationButton_Label;
            _superTip = _bconf.ShowLocationSuperTip ?? Properties.DisplayStrings.ShowLocationButton_SuperTip;
        }

        public override bool GetEnabled(IRibbonControl control)
        {
            IOutlookWindow window = GetInterceptor(control);
            using (IOutlookItem item = GetItem(window))
                return item != null && item.SharePointLocation.NotEmpty();
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            IOutlookWindow window = GetInterceptor(control);
            using (IOutlookItem item = GetItem(window))
            {
                ILocation location = item != null ? MailUtils.getSavedLocation(_harmony, item) : null;
                if (location == null)
                    return;
                new ShowLocationButtonInfo(_harmony, window, location, _label, window.IsExplorer).Show(_harmony.ActiveWindowWrapper);
            }
        }

        public override UsageInfo GetUsageInfoVisibility()
        {
            return UsageInfo.ShowLocationVisiblility;
        }

        /// <summary>
        /// The selected item of an explorer, or a copy of the inspector's item; dispose it.
        /// </summary>
        private static IOutlookItem GetItem(IOutlookWindow window)
        {
            if (window == null)
                return null;
            if (window.IsExplorer)
                return window.CreateFromSelection();
            return window.OutlookItem != null ? (IOutlookItem)((ICloneable)window.OutlookItem).Clone() : null;
        }
    }
}
