/*
 * Reads provisioned site definitions and sidebar prompt settings from an Eclipse JFace preference
 * store. getProvisionedSites splits the "Sites" preference on commas and hands each entry to
 * parseTextToSite. That method splits the name from the address at the first '=', separates the
 * URL from an optional query after '?', and turns the query into a key/value map through
 * ParseQuery. It then builds a provisioned site configuration with this store passed as its owner.
 * The prompt getters each read one string preference and map it to an integer code, where -1 means
 * the text was not recognised.
 */
#pragma warning disable 1058, 0219

namespace com.daltedor.sharepoint.sidebar.provisioning
{
	/// <summary>
	/// Implements both provisioning interfaces, and passes itself into every configuration that
	/// parseTextToSite creates.
	/// </summary>
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.daltedor.sharepoint.sidebar.provisioning.IProvisioningStore" })]
	public class PreferenceStoreProvisioningStore : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningStore, global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningSource
	{
		// Shared by all instances; assigned once in the static constructor and used for parse
		// warnings and encoding errors.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)26)]
		private static global::java.util.logging.Logger Log;

		// The only data source for every getter; assigned once in the constructor.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		private global::org.eclipse.jface.preference.IPreferenceStore _preferenceStore;

		// Created on the first call to getCallerId and reused after that.
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 137, 104 })]
		public PreferenceStoreProvisioningStore(global::org.eclipse.jface.preference.IPreferenceStore preferenceStore) 
		{ 
			// Stored as given and not checked here; every getter reads through it.
			_preferenceStore = preferenceStore;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.net.MalformedURLException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 119, 162, 106, 101, 131, 106, 107, 109, 102, 110, 106, 121, 121, 121, 121, 111, 63, 13, 131, 121, 116, 116, 155, 

108, 49, 163, 105, 110, 9 })]
		private global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration parseTextToSite(string line) 
		{
			var equalsIndex = global::java.lang.String.instancehelper_indexOf(line, 61);
			// An entry with no '=' yields null, and getProvisionedSites drops it without logging.
			if (equalsIndex == -1)
			{
				return null;
			}
			var name = global::java.lang.String.instancehelper_substring(line, 0, equalsIndex);
			var address = global::java.lang.String.instancehelper_substring(line, equalsIndex + 1);
			var array = global::java.lang.String.instancehelper_split(address, "\\?");
			var url = array[0];
			// A query is used only when there is exactly one '?'. An address with two '?' splits
			// into three parts, and then no query options apply.
			string query = ((array.Length == 2) ? array[1] : null);
			var map = ParseQuery(query);
			// parseBoolean is true only for "true" in any case. A missing key gives null and so
			// false, and keys are matched case-sensitively (for example "useOWA").
			var hideSubSites = (global::java.lang.Boolean.parseBoolean((string)map.get("hideSubSites")) ? 1 : 0) != 0;
			var useWindowsAuth = (global::java.lang.Boolean.parseBoolean((string)map.get("useWindowsAuth")) ? 1 : 0) != 0;
			var defaultSocialServer = (global::java.lang.Boolean.parseBoolean((string)map.get("defaultSocialServer")) ? 1 : 0) != 0;
			var useOwa = (global::java.lang.Boolean.parseBoolean((string)map.get("useOWA")) ? 1 : 0) != 0;
			// Three states: a missing key gives Default, "true" gives UserEnabled, and any other
			// text, including "1", gives NotSupported.
			global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus supportsPreview = (map.get("SupportsPreview") == null) ? global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.Default : (global::java.lang.Boolean.parseBoolean((string)map.get("SupportsPreview")) ? global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.UserEnabled : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.NotSupported);
			var browserAuthentication = (global::java.lang.Boolean.parseBoolean((string)map.get("BrowserAuthentication")) ? 1 : 0) != 0;
			var serverType = (string)map.get("ServerType");
			var defaultApplicationPage = (string)map.get("DefaultApplicationPage");
			// The certificate id is read only when Windows authentication is on; otherwise it
			// stays null.
			var clientCertificateId = (useWindowsAuth ? ((string)map.get("ClientCertificateId")) : null);
			// Windows authentication takes precedence: INTEGRATED; otherwise
			// BrowserAuthentication=true gives BROWSER, and anything else gives CUSTOM.
			global::com.daltedor.contentlibrary.AuthenticationType authenticationType = (useWindowsAuth ? com.daltedor.contentlibrary.AuthenticationType.INTEGRATED : ((browserAuthentication ? 1 : 0) == 0) ? com.daltedor.contentlibrary.AuthenticationType.CUSTOM : com.daltedor.contentlibrary.AuthenticationType.BROWSER);
			// name and url are passed untrimmed, exactly as sliced from the entry.
			return global::com.daltedor.sharepoint.sidebar.extensions.SiteConfiguration.createProvisionedSiteConfiguration(name, url, hideSubSites, defaultSocialServer, false, useOwa, supportsPreview, authenticationType, null, null, serverType, defaultApplicationPage, true, this, clientCertificateId, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.Provisioned);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 121, 130, 110, 99, 110, 99 })]
		private int changeStringToInt(string value) 
		{
			// Matching ignores case. "TRUE" gives 1, "False" gives 0, and null, empty or any other
			// text gives -1.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase("true", value))
			{
				return 1;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase("false", value))
			{
				return 0;
			}
			return -1;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 111, 130, 103, 100, 99, 124, 143, 113, 113, 159, 3, 

99, 247, 56, 236, 75 })]
		private static global::java.util.Map ParseQuery(string query) 
		{
			// A null query returns an empty map, so parseTextToSite can call get on any key and
			// receive null.
			var hashMap = new global::java.util.HashMap();
			if (query == null)
			{
				return hashMap;
			}
			// Example: "useOWA=true&ServerType=x" gives pairs "useOWA=true" and "ServerType=x".
			// Each key and value is URL-decoded as UTF-8.
			var array = global::java.lang.String.instancehelper_split(query, "&");
			foreach (string pair in array)
			{
				// Only the first two pieces are used, so "a=b=c" stores key "a" with value "b". A
				// later pair with the same key overwrites an earlier one.
				var array2 = global::java.lang.String.instancehelper_split(pair, "=");
				try
				{
					var key = global::java.net.URLDecoder.decode(array2[0], "UTF-8");
					var value = global::java.net.URLDecoder.decode(array2[1], "UTF-8");
					((global::java.util.Map)hashMap).put(key, value);
				}
				catch (global::java.io.UnsupportedEncodingException ex)
				{
					// A failed decode is logged at SEVERE, only that pair is skipped, and the loop
					// continues.
					Log.log(global::java.util.logging.Level.SEVERE, "", ex);
				}
			}
			return hashMap;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 66, 26 })]
		static PreferenceStoreProvisioningStore() 
		{
			// The logger is named after the fully qualified class name, and its CallerID comes
			// from getCallerId.
			Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.provisioning.PreferenceStoreProvisioningStore>.Value.getName(), getCallerId());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 162, 112, 103, 124, 148, 107, 101, 159, 5, 

99, 255, 9, 57, 239, 75 })]
		public virtual global::java.util.List getProvisionedSites() 
		{
			Log.fine("Reading sites from PreferenceStore");
			var arrayList = new global::java.util.ArrayList();
			// An entry containing a comma is broken into two entries. An empty "Sites" value
			// splits to one empty string, which has no '=', so the result is an empty list.
			var array = global::java.lang.String.instancehelper_split(_preferenceStore.getString("Sites"), ",");
			foreach (string line in array)
			{
				// Each entry is parsed under its own try. A failing entry is logged at WARNING
				// with its text, and the remaining entries are still read.
				try
				{
					var iSiteConfiguration = parseTextToSite(line);
					if (iSiteConfiguration != null)
					{
						((global::java.util.List)arrayList).add(iSiteConfiguration);
					}
				}
				catch (global::System.Exception value)
				{
					Log.log(global::java.util.logging.Level.WARNING, new global::java.lang.StringBuilder("Failed parsing line ").append(line).toString(), value);
				}
			}
			return arrayList;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 128, 130, 114, 124, 163, 124, 163, 124, 163 })]
		public virtual int getAskForCheckin() 
		{
			// Accepts either a word or its digit. "ask" or "0" gives 0, "never" or "2" gives 2,
			// and "always" or "1" gives 1, with word comparison ignoring case; anything else gives
			// -1.
			var askForCheckin = _preferenceStore.getString("Sidebar.AskForCheckinKey");
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(askForCheckin, "ask") || global::java.lang.String.instancehelper_equals(askForCheckin, global::java.lang.String.valueOf(0)))
			{
				return 0;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(askForCheckin, "never") || global::java.lang.String.instancehelper_equals(askForCheckin, global::java.lang.String.valueOf(2)))
			{
				return 2;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(askForCheckin, "always") || global::java.lang.String.instancehelper_equals(askForCheckin, global::java.lang.String.valueOf(1)))
			{
				return 1;
			}
			return -1;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(76)]
		public virtual int getAskForContentType() 
		{
			// Uses changeStringToInt, so only "true" or "false" are recognised and any other value
			// gives -1.
			return changeStringToInt(_preferenceStore.getString("Sidebar.AskForContentTypeKey"));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(81)]
		public virtual int getWarnAboutCheckin() 
		{
			return changeStringToInt(_preferenceStore.getString("Sidebar.WarnAboutCheckinKey"));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(145)]
		public virtual string getId() 
		{
			// Returns the fully qualified class name, so the id is the same for every instance of
			// this store.
			return global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.provisioning.PreferenceStoreProvisioningStore>.Value.getName();
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Created lazily on first use and cached in the static field.
			if ((object)callerId == null)
			{
				callerId = new global::com.daltedor.sharepoint.sidebar.provisioning.PreferenceStoreProvisioningStore.CallerIdImpl();
			}
			return callerId;
		}

		// Empty subclass; getCallerId creates an instance of it for the logger lookup.
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
