/*
 * Fixes the base registry settings provider to one root key and the Software\\Daltedor\\Prefs
 * path.
 */
using ca.beq.util.win32.registry;


namespace com.daltedor.common.settings
{
	public class ProvisionedRegistrySettings
		: RegistrySettings
	{
		public ProvisionedRegistrySettings()
			:
			base(RootKey.__n7b3a2ecf0bd69f7a81c42116, "Software\\Daltedor\\Prefs")
		{
		}
	}
}
