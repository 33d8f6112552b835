/*
 * Endless background thread that applies preview-disable requests passed through registry
 * preferences. Every 1.5 seconds it reads "previewDisableSite". When that value is non-empty, it
 * holds a site URL and a boolean joined by the same delimiter used in the preview command line. A
 * site configuration found among the persistent sites is cloned, given that preview flag, and
 * saved. The key is then removed whether or not a site matched or the update succeeded, so each
 * request is handled once.
 */
using com.daltedor.common.win32.prefs;
using com.daltedor.sharepoint.sidebar.extensions;
using java.lang;
using java.util.@logging;
using com.daltedor.common;
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public partial class DocumentPreview
    {
        internal sealed class DisablePreviewWatcher : Thread
        {
            internal DisablePreviewWatcher()
            {
                return;
            }

            public override void run()
            {
                while (true)
                {
                    string value = RegistryPreferences.getInstance().get("previewDisableSite", "");
                    if (JTextUtil.notEmpty(value))
                    {
                        // Example: "siteUrl___argsDelimiter___false" splits into ["siteUrl",
                        // "false"]. Java's parseBoolean treats anything other than "true"
                        // (ignoring case) as false.
                        string[] array = value.Split(new string[] { "___argsDelimiter___" }, StringSplitOptions.None);
                        ISiteConfiguration siteConfiguration = SiteHelper.findSiteConfiguration(array[0], IConfigurationProvider.PersistentSites);
                        if (siteConfiguration != null)
                        {
                            ISiteConfiguration siteConfiguration2 = (ISiteConfiguration)siteConfiguration.clone();
                            bool supportsPreview = java.lang.Boolean.parseBoolean(array[1]);
                            siteConfiguration2.setSupportsPreview(supportsPreview);
                            try
                            {
                                // A failure here is only logged; the request key is still removed
                                // below.
                                ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(siteConfiguration2, false);
                            }
                            catch (System.Exception pEx)
                            {
                                Log.log(Level.SEVERE, "Failed to update site with setSupportsPreview", pEx);
                            }
                        }
                        RegistryPreferences.getInstance().remove("previewDisableSite");
                    }
                    // Poll interval of 1500 ms between registry reads.
                    JFileUtil.sleep(1500L);
                }
            }
        }
    }
}
