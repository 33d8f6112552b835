/*
 * Resolves the personal-site host for a server URL from stored settings, configured mappings or a
 * derived "-my" host name. The static initializer creates the logger and then one shared instance,
 * which getMySiteHostMapping returns. The constructor copies extension-supplied host mappings into
 * the store. getMySiteHost tries a stored "MySiteUrl.<server>" value, then getMappingForURL, then
 * the server URL itself, and keeps the first candidate that starts with "http".
 */
namespace com.daltedor.sharepoint.sidebar
{
	using com.daltedor.common;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.settings;
	using com.daltedor.utils;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.lang;
	using java.util;
	using java.util.logging;
	using ikvm.@internal;
	using ikvm.lang;
	public class MySiteHostMapping : ProvisionedItem
	{
		private const string MySiteUrlKey = "MySiteUrl";
		private const string OrgChartURLPrefixKey = "OrgChartURLPrefix";
		private const string UseMyServerProfileForMySiteURLKey = "UseMyServerProfileForMySiteURLKey";
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static Logger Log;
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static MySiteHostMapping config;
		private static CallerID callerId;

		[LineNumberTable(new byte[] { 159, 136, 66, 250, 74, 240, 52 })]
		static MySiteHostMapping()
		{
			// The logger must exist before the constructor below runs, because the constructor
			// logs load failures through it.
			Log = Logger.getLogger(ClassLiteral<MySiteHostMapping>.Value.getName(), getCallerId());
			config = new MySiteHostMapping(com.daltedor.common.Activator.getSettingsProvider());
		}

		[LineNumberTable(new byte[] {
			159, 130, 98, 141, 103, 118, 110, 105, 237, 61,
			255, 0, 70, 99, 151
		})]
		public MySiteHostMapping(ISettingsProvider settings) : base(settings, "MySiteHostMapping")
		{
			// A failure here is logged and construction still completes, so the instance stays
			// usable without the extension mappings.
			try
			{
				Properties mySiteHostsMappingAsProperties = ExtensionsHelper.getMySiteHostsMappingAsProperties();
				for (Iterator iterator = ((Hashtable)mySiteHostsMappingAsProperties).keySet().iterator(); iterator.hasNext(); )
				{
					object obj = iterator.next();
					string property = mySiteHostsMappingAsProperties.getProperty((string)obj);
					// Blank values are skipped, so they never reach the store.
					if (JTextUtil.notEmpty(property))
					{
						Activator.saveStoreProperty((string)obj, property);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception ex2 = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				Log.log(Level.SEVERE, "Could not load MySiteHosts properties", ex2);
			}
		}

		[LineNumberTable((ushort)39)]
		public static MySiteHostMapping getMySiteHostMapping()
		{
			return config;
		}

		[LineNumberTable(new byte[] { 159, 126, 98, 106, 109, 106, 105, 127, 8, 191, 22 })]
		public virtual string getMappingForURL(string url)
		{
			string text = getProperty(null, url);
			string domain = AzureApplicationInfo.getAzureApplication(url).Domain;
			if (text == null && url != null)
			{
				url = JFileUtil.removeTrailingSlash(url);
				// The containment check stops a URL that is already a "-my" host from getting a
				// second suffix.
				if (JTextUtil.endsWithIgnoreCase(url, domain) && !JTextUtil.containsIgnoreCase(url, new StringBuilder().append("-my").append(domain).toString()))
				{
					text = new StringBuilder().append(String.instancehelper_substring(url, 0, String.instancehelper_length(url) - String.instancehelper_length(domain))).append("-my").append(domain).toString();
				}
			}
			// Returns null when nothing is configured and the URL is null or not under the domain.
			return text != null ? String.instancehelper_trim(text) : null;
		}

		[LineNumberTable(new byte[] { 159, 131, 66, 108 })]
		public virtual void mapMyHost(string host, string myHost)
		{
			// Writes under the same key that getMappingForURL reads first, so this value takes
			// precedence over the derived host.
			setProperty(null, host, myHost);
		}

		[LineNumberTable(new byte[] { 159, 122, 162, 109 })]
		public virtual string getOrgChartURLPrefix()
		{
			string value = getValue(OrgChartURLPrefixKey);
			return value ?? "my";
		}

		[LineNumberTable((ushort)78)]
		public virtual bool useMyServerProfileForMySiteURLKey()
		{
			// Returns false when the setting is unset.
			return this.getBooleanValue(UseMyServerProfileForMySiteURLKey, false);
		}

		[LineNumberTable(new byte[] { 159, 120, 98, 127, 4, 110, 105, 110, 131 })]
		public virtual string getMySiteHost(string serverUrl)
		{
			string text = Activator.getStoreProperty(String.format("%s.%s", new object[] { MySiteUrlKey, serverUrl }));
			// A value that does not start with "http" (in any case) counts as absent, and the next
			// source is tried.
			if (!JTextUtil.startsWithIgnoreCase(text, "http"))
			{
				text = getMappingForURL(serverUrl);
				if (!JTextUtil.startsWithIgnoreCase(text, "http"))
				{
					text = serverUrl;
				}
			}
			return JFileUtil.removeTrailingSlash(text);
		}

		internal static CallerID getCallerId()
		{
			// The instance is created on first use, which is the logger setup in the static
			// initializer.
			if (callerId == null)
			{
				callerId = new MySiteHostMappingCallerId();
			}
			return callerId;
		}

		private sealed class MySiteHostMappingCallerId : CallerID
		{
			internal MySiteHostMappingCallerId()
			{
			}
		}
	}
}
