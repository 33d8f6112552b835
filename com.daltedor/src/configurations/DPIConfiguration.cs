/*
 * Declares display-scaling settings as static DPIConfiguration instances: five hang off
 * DPIBehavior through PropCreate with double, long and bool defaults, and DPIFontIncrease stands
 * alone; listeners attach to the Change event.
 */
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    public class DPIConfiguration : BaseConfigurationElement<DPIConfiguration>
    {
        public static readonly DPIConfiguration DPIBehavior = Create("DPIBehavior");
        /// <summary>
        /// Needs DPIBehavior assigned on the line above, since static initialisers run in
        /// declaration order.
        /// </summary>
        public static readonly DPIConfiguration DPIScalingFactorNet = DPIBehavior.PropCreate("ScalingFactorNet", 0.0);
        public static readonly DPIConfiguration DPIScalingFactorJava = DPIBehavior.PropCreate("ScalingFactorJava", 0.0);
        public static readonly DPIConfiguration DPIAwarenessModeNet = DPIBehavior.PropCreate("AwarenessModeNet", -2L).Cache();
        public static readonly DPIConfiguration DPIAwarenessModeJava = DPIBehavior.PropCreate("AwarenessModeJava", -2L).Cache();
        public static readonly DPIConfiguration DPISetThreadBehavior = DPIBehavior.PropCreate("SetThreadBehavior", true).Cache();
        public static readonly DPIConfiguration DPIFontIncrease = Create("DPIFontIncrease", 0L).Cache();

        public static void addHandler(ISettingChangeListener handler)
        {
            Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            // Pass the same listener object given to addHandler, or the delegate will not match.
            Change -= handler.OnChange;
        }
    }
}
