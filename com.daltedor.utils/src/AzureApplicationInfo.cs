/*
 * Keeps a static registry of per-cloud sign-in and Graph settings, filled by the static
 * constructor with three clouds and storing each entry under several string keys so one dictionary
 * answers lookups by client id, cloud type name, login URL or Graph endpoint. Callers resolve an
 * entry from a cloud type, falling back to the entry registered under the Default type's name, or
 * from a URL, which is tried as an exact key, then as its trimmed root site, then by host suffix.
 * Because entries repeat across keys, listing collapses duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.daltedor.utils
{
    /// <summary>
    /// Per-cloud sign-in and Graph settings, kept in one static registry and indexed by client id,
    /// cloud name, login URL and Graph endpoint.
    /// </summary>
    public class AzureApplicationInfo
    {
        /// <summary>
        /// The dictionary uses the default, case-sensitive string comparer, and its Values hold
        /// each entry once per distinct key.
        /// </summary>
        private static readonly Dictionary<string, AzureApplicationInfo> AzureApplications;
        public string GraphEndpoint;
        public string LoginUrl;
        public Guid ClientId;
        public string Domain;
        public bool SupportChannels;
        public MicrosoftCloudServiceType CloudServiceType; 

        public string getClientId()
        {
            // Guid.ToString() gives the lowercase hyphenated 36-character form, and that exact
            // string is the registry key, so an uppercase or brace-wrapped id misses the exact-key
            // lookup.
            return ClientId.ToString();
        }

        /// <summary>
        /// Puts the same entry under four keys; a key that matches an earlier entry is overwritten.
        /// </summary>
        private static void register(AzureApplicationInfo info)
        {
            AzureApplications[info.getClientId()] 
                = AzureApplications[info.CloudServiceType.ToString()]
                = AzureApplications[info.LoginUrl]
                = AzureApplications[info.GraphEndpoint]
                = info;
        }

        /// <summary>
        /// Removes prev's id, cloud and URL keys, then registers the new
        /// entry. The new entry's id and cloud keys are then overwritten by register.
        /// </summary>
        public static void overrideRegisteredApplications(AzureApplicationInfo info, AzureApplicationInfo prev)
        {
            // Remove on an absent key returns false instead of throwing, so prev need not be
            // registered.
            AzureApplications.Remove(prev.getClientId());
            AzureApplications.Remove(prev.CloudServiceType.ToString());
            AzureApplications.Remove(prev.LoginUrl);
            AzureApplications.Remove(prev.GraphEndpoint);

            register(info);
        }

        public static AzureApplicationInfo[] getAzureApplicatios()
        {
            // The class does not override Equals, so Distinct compares references and folds the
            // repeated slots of one instance into a single element.
            return Enumerable.Distinct(AzureApplications.Values).ToArray();
        } 
        static AzureApplicationInfo()
        {
            // Four is only the initial capacity; three entries with four keys each make twelve
            // slots, and the dictionary grows.
            AzureApplications = new Dictionary<string, AzureApplicationInfo>(4);
            register( 
                new AzureApplicationInfo{
                    LoginUrl = "https://login.microsoftonline.com", 
                    GraphEndpoint = "https://graph.microsoft.com", 
                    ClientId = new Guid("00000000-0000-0000-0000-000000000001"),
                    Domain = ".sharepoint.com",
                    SupportChannels = true,
                    CloudServiceType = MicrosoftCloudServiceType.Global
                });
            // SupportChannels is not set here, so the Germany entry keeps the bool default, false.
            register( 
                new AzureApplicationInfo{
                    LoginUrl = "https://login.microsoftonline.de", 
                    GraphEndpoint = "https://graph.microsoft.de", 
                    ClientId = new Guid("00000000-0000-0000-0000-000000000002"),
                    Domain = ".sharepoint.de",
                    CloudServiceType = MicrosoftCloudServiceType.Germany
                });
            register( 
                new AzureApplicationInfo{
                    LoginUrl = "https://login.microsoftonline.us", 
                    GraphEndpoint = "https://graph.microsoft.us", 
                    ClientId = new Guid("00000000-0000-0000-0000-000000000003"),
                    Domain = ".sharepoint.us",
                    SupportChannels = true,
                    CloudServiceType = MicrosoftCloudServiceType.USGovernment
                });
        }

        public static bool isAzureLoginUrl(string url)
        {
            var azureApp = getAzureApplication(url);
            // Throws NullReferenceException on a null url, because getAzureApplication returns the
            // default for it.
            return url.StartsWithIgnoreCase(azureApp.LoginUrl);
        }

        public static AzureApplicationInfo getAzureApplication()
        {
            return getAzureApplication(MicrosoftCloudServiceType.Default);
        }

        public static AzureApplicationInfo getAzureApplication(MicrosoftCloudServiceType cloudServiceType)
        {
            AzureApplicationInfo result = null;
            if (AzureApplications.TryGetValue(cloudServiceType.ToString(), out result))
                return result;
            // An unregistered cloud type, such as China, falls back to the Default cloud's entry.
            return AzureApplications[MicrosoftCloudServiceType.Default.ToString()];
        }

        public static AzureApplicationInfo getAzureApplication(string url)
        {
            return getAzureApplication(url, getAzureApplication());
        }

        /// <summary>
        /// Lookup order is: exact key, then the root site with the query and path removed, then a
        /// match on the host-name suffix by Domain, then deflt.
        /// </summary>
        public static AzureApplicationInfo getAzureApplication(string resource, AzureApplicationInfo deflt)
        {
            if (resource.isEmpty())
                return deflt;
            if (AzureApplications.ContainsKey(resource))
                return AzureApplications[resource];
            var resTrim = resource;
            try
            {
                resTrim = WebHelpers.getRootSite(resTrim);
            }
            catch
            {
                int parIdx = resTrim.IndexOf('?');
                resTrim = parIdx > 0 ? resTrim.Substring(0, parIdx) : resTrim;
                int slashIdx = resTrim.Length > 8 ? resTrim.IndexOf('/', 8) : -1;
                resTrim = slashIdx > 0 ? resTrim.Substring(0, slashIdx) : resTrim;
            }
            resTrim = resTrim.TrimEnd('/');
            if (AzureApplications.ContainsKey(resTrim))
                return AzureApplications[resTrim];
            foreach (var info in AzureApplications.Values)
                if (resTrim.EndsWith(info.Domain, System.StringComparison.OrdinalIgnoreCase))
                    return info;
            return deflt;
        }

        public static bool isOffice365MySiteUrl(string fullUrl, bool exact)
        {
            if (fullUrl.isEmpty()) 
                return false;
            var resTrim = fullUrl;
            try
            {
                resTrim = WebHelpers.getRootSite(resTrim);
            }
            catch
            {
                int parIdx = resTrim.IndexOf('?');
                resTrim = parIdx > 0 ? resTrim.Substring(0, parIdx) : resTrim;
                int slashIdx = resTrim.IndexOf('/', 8);
                resTrim = slashIdx > 0 ? resTrim.Substring(0, slashIdx) : resTrim;
            }
            resTrim = resTrim.TrimEnd('/');
            // The first entry whose "-my" suffix matches decides the result, even when its
            // comparison is false; no further entries are tried.
            foreach (var info in AzureApplications.Values)
                if (resTrim.EndsWithIgnoreCase("-my" + info.Domain))
                    return exact ? fullUrl.EqualsIgnoreCase(resTrim + "/personal") : fullUrl.urlStartsWith(resTrim + "/personal");
            return false;
        }
    }
}
