using com.daltedor.settings;

namespace com.daltedor.common.controls
{
    /// <summary>An action that stands for a setting (a toolbar leaves it out while the setting is off).</summary>
    public abstract class SettingsAction : org.eclipse.jface.action.Action
    {
        private readonly ISettingsEnum _setting;

        protected SettingsAction(ISettingsEnum setting)
        {
            _setting = setting;
        }

        public virtual ISettingsEnum getSettingsEnum() => _setting;
    }
}
