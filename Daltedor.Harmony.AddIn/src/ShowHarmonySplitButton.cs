/*
 * A ribbon split button whose visibility is fixed at construction and whose click does nothing; it
 * reports ShowHarmonySplitVisiblility as its usage-visibility key.
 */
using Daltedor.Harmony;
using Microsoft.Office.Core;

namespace Daltedor.Harmony.AddIn
{
    public class ShowHarmonySplitButton : RibbonButtonBase
    {
        private readonly bool _visible;

        public ShowHarmonySplitButton(HarmonyAddIn harmony, bool visible): base(harmony, "ShowHarmonySplit")
        {
            _visible = visible;
        }

        public override bool GetVisible(IRibbonControl control)
        {
            return _visible;
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
        }

        public override com.daltedor.configurations.UsageInfo GetUsageInfoVisibility()
        {
            return com.daltedor.configurations.UsageInfo.ShowHarmonySplitVisiblility;
        }
    }
}
