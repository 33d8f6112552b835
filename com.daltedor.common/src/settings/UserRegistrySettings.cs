using ca.beq.util.win32.registry;

namespace com.daltedor.common.settings
{
	public class UserRegistrySettings
		: RegistrySettings
	{
		public UserRegistrySettings()
			:
			this("Prefs")
		{
		}
		/// <summary>
		/// An empty or null subKey uses "Software\\Daltedor" itself as the path.
		/// </summary>
		public UserRegistrySettings(string subKey)
			:
			base(RootKey.__n57bbced107a73ceeb04098c1, "Software\\Daltedor" + (JTextUtil.IsNullOrEmpty(subKey) ? "" : "\\" + subKey))
		{
		}
	}
}
