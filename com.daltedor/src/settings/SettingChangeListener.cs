namespace com.daltedor.settings
{
	/// <summary>
	/// Setting listener whose reaction cannot break the code that changed the setting: a failure
	/// of safeOnChange is logged and dropped.
	/// </summary>
	public abstract class SettingChangeListener : java.lang.Object, ISettingChangeListener
	{
		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(SettingChangeListener).FullName);

		public virtual void OnChange(ISettingsEnum elem)
		{
			try
			{
				safeOnChange(elem);
			}
			catch (System.Exception e)
			{
				Log.log(java.util.logging.Level.SEVERE, "Setting change handling failed", e);
			}
		}

		protected abstract void safeOnChange(ISettingsEnum elem);
	}
}
