/*
 * Reads and writes mail-integration settings through the base ProvisionedItem, which gets the
 * settings provider and the name "MailIntegrationConfigurationProvisioned". getMailPrefixes reads
 * the stored prefix list, and when none comes back it writes the built-in default and returns
 * that. getExposeBcc reads a boolean with false as fallback. Read and write failures are logged at
 * SEVERE and not rethrown.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.mail
{
	
	using ISettingsProvider = com.daltedor.settings.ISettingsProvider;
	using ProvisionedItem = com.daltedor.settings.ProvisionedItem;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	
	public class MailIntegrationConfigurationProvisioned:ProvisionedItem
	{
		private void  setMailPrefixes(System.String s)
		{
			try
			{
				// The field is set before the write, so if setValue throws, the caller still gets
				// the new value.
				_mailPrefixes = s;
				setValue(MailPrefixesKey, _mailPrefixes);
			}
			catch (System.Exception ex)
			{
				Log.log(Level.SEVERE, "Failed setting value of EmailPrefixes", ex);
			}
		}
		static MailIntegrationConfigurationProvisioned()
		{
		    Log = Logger.getLogger(ikvm.@internal.ClassLiteral<MailIntegrationConfigurationProvisioned>.Value.getName(), getCallerID());
		}

		public MailIntegrationConfigurationProvisioned(com.daltedor.settings.ISettingsProvider settings):base(settings, "MailIntegrationConfigurationProvisioned")
		{
		}
		
		public  virtual System.String getMailPrefixes()
		{
			try
			{
				// If getValue throws, _mailPrefixes keeps whatever value it held before, which may
				// be null.
				_mailPrefixes = getValue(MailPrefixesKey);
			}
			catch (System.Exception ex)
			{
				Log.log(Level.SEVERE, "Failed getting value of EmailPrefixes", ex);
			}
			// Only null triggers the default, which is then stored so later reads find it.
			if (_mailPrefixes == null)
			{
				setMailPrefixes(DefaultMailPrefixes);
			}
			return _mailPrefixes;
		}

		private static Logger Log;
		/// <summary>
		/// Comma-separated list with no spaces.
		/// </summary>
		private const System.String DefaultMailPrefixes = "RE:,FW:,FWD:,FYI:,VS:,VL:,AW:,WG:,SV:,FS:,VB:,TR:";
		private const System.String MailPrefixesKey = "EmailPrefixes";
		private const System.String ExposeBccKey = "ExposeBcc";
		private System.String _mailPrefixes;
		
		public  virtual bool getExposeBcc()
		{
			bool result;
			try
			{
				// Both the fallback and the exception path give false, so BCC is exposed only when
				// the setting reads true.
				result = getBooleanValue(ExposeBccKey, false);
			}
			catch (System.Exception ex)
			{
				Log.log(Level.SEVERE, "Failed getting value of ExposeBcc", ex);
				result = false;
			}
			return result;
		}

        [System.Runtime.CompilerServices.SpecialName]
        private static ikvm.@internal.CallerID callerID;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void ClassInit()
        {
        }
        internal static ikvm.@internal.CallerID getCallerID()
        {
            // Created on the first call and then reused.
            return callerID ?? (callerID = new MailIntegrationConfigurationProvisioned.CallerIDImpl());
        }
        private sealed class CallerIDImpl : ikvm.@internal.CallerID
        {
            internal CallerIDImpl()
            {
            }
        }
    }
}
