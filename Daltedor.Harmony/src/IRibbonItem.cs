/*
 * Callback set for one Office ribbon item. Each getter receives the IRibbonControl being queried
 * and returns its enabled, image, keytip, label, tip, pressed or visible state. OnAction receives
 * the control with a pressed flag, and Id matches the string IHarmony.GetRibbonItemById looks up.
 */
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using com.daltedor.configurations;

namespace Daltedor.Harmony
{
    public interface IRibbonItem
    {
        bool GetEnabled(IRibbonControl control);

        Image GetImage(IRibbonControl control);

        string GetKeytip(IRibbonControl control);

        string GetLabel(IRibbonControl control);

        bool GetPressed(IRibbonControl control);

        string GetScreentip(IRibbonControl control);

        string GetSupertip(IRibbonControl control);

        bool GetVisible(IRibbonControl control);

        void OnAction(IRibbonControl control, bool pressed);
        string GetContent(IRibbonControl control);

        string Id { get; }
        UsageInfo GetUsageInfoVisibility();
    }
}
