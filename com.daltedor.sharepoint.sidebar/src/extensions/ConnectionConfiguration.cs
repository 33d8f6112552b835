/*
 * Reads four connection settings once and pushes them into WebHelpers' global switches. The static
 * constructor builds the single shared instance from Activator's settings provider, and
 * getConfiguration returns it. Because the instance constructor applies the settings, every new
 * instance writes them into WebHelpers again. The three flags default to false. The upload limit
 * defaults to WebHelpers' current value.
 */
using com.daltedor.common;
using com.daltedor.utils;
using com.daltedor.settings;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class ConnectionConfiguration : ProvisionedItem
	{
		private string EmitStackTraceRequests;

		private string TestNetworksCallsFromUI;

		private string EnableLanguageHeader;

		private string UploadBufferLimit;

		private static ConnectionConfiguration config;

		public static ConnectionConfiguration getConfiguration()
		{
			return config;
		}

		/// <summary>
		/// Applies the settings in a fixed order: language header, stack-trace emission,
		/// network-call testing, then upload buffer limit.
		/// </summary>
		public ConnectionConfiguration(ISettingsProvider settings) : base(settings, "")
		{
			this.EmitStackTraceRequests = "EmitStackTraceRequests";
			this.TestNetworksCallsFromUI = "TestNetworksCallsFromUI";
			this.EnableLanguageHeader = "EnableLanguageHeader";
			this.UploadBufferLimit = "UploadBufferLimit";
			this.setEnableLanguageHeader();
			this.setEmitStackTraceRequests();
			this.testNetworksCallsFromUI();
			this.setUploadBufferLimit();
		}

		static ConnectionConfiguration()
		{
			ConnectionConfiguration.config = new ConnectionConfiguration(Activator.getSettingsProvider());
		}

		private void setEnableLanguageHeader()
		{
			// The flag becomes 0 or 1 and then back to a bool, so WebHelpers gets exactly the
			// stored flag. A missing setting gives false.
			int value = (!getBooleanValue("EnableLanguageHeader", false)) ? 0 : 1;
			WebHelpers.enableLanguageHeader(value != 0);
		}

		private void setEmitStackTraceRequests()
		{
			int value = (!getBooleanValue("EmitStackTraceRequests", false)) ? 0 : 1;
			WebHelpers.setEmitStackTraceRequests(value != 0);
		}

		private void testNetworksCallsFromUI()
		{
			int value = (!getBooleanValue("TestNetworksCallsFromUI", false)) ? 0 : 1;
			WebHelpers.testNetworksCallsFromUI(value != 0);
		}

		private void setUploadBufferLimit()
		{
			// The fallback is WebHelpers' own current limit, so a missing setting writes the
			// existing value back unchanged.
			int intValue = getIntValue("UploadBufferLimit", WebHelpers.getUploadBufferLimit());
			WebHelpers.setUploadBufferLimit(intValue);
		}
	}
}
