/*
 * Starts an external preview program for a content item, and closes it, from background jobs. open
 * schedules a job that builds a positional command line, closes any existing preview window
 * through PreviewWindowHandler.syncClose, and then runs the program. The command line holds the
 * executable path, the preview URL, a fixed preview-type token, the item name and the top-level
 * window handle. A delimiter token follows, then login parameters, then site and content-type
 * details. close schedules a job that only calls syncClose.
 */
using System;
using System.Collections;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.@internal;
using ikvm.runtime;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public class OpenBeldadexETM : PreviewWindowHandler
    {
        private static Logger Log = Logger.getLogger(typeof(OpenBeldadexETM).FullName);

        /// <summary>
        /// Returns once the job is scheduled. The launch itself happens later, in the job's run
        /// method.
        /// </summary>
        public static void open(SideBarViewPart sidebar, string previewUrl, string itemName, string contentTypeId, ContentSite site, ExtLONG parentHandle)
        {
            new SecondJobAnonymousInnerClass(true, previewUrl, itemName, parentHandle, site, contentTypeId, sidebar).schedule();
        }

        /// <summary>
        /// Keeps open's arguments in fields so that run can still reach them after open has
        /// returned.
        /// </summary>
        private class SecondJobAnonymousInnerClass : SecondJob
        {
            private string previewUrl;
            private string itemName;
            private ExtLONG parentHandle;
            private ContentSite site;
            private string contentTypeId;
            private SideBarViewPart sidebar;

            public SecondJobAnonymousInnerClass(bool b, String previewUrl, String itemName, ExtLONG parentHandle, ContentSite site, String contentTypeId, SideBarViewPart sidebar)
                : base(b)
            {
                this.previewUrl = previewUrl;
                this.itemName = itemName;
                this.parentHandle = parentHandle;
                this.site = site;
                this.contentTypeId = contentTypeId;
                this.sidebar = sidebar;
            }


            protected internal override void run()
            {
                 // If the executable's path cannot be resolved to a non-empty string, the error is
                 // logged and nothing is launched.
                 string binFolder = JFileUtil.getAppPath("harmon.ie.Preview.exe");

                if (JTextUtil.IsNullOrEmpty(binFolder))
                {
                    Log.log(Level.SEVERE, "OpenBeldadexETM: failed to locate binFolder. Hint: set -DbinFolder=<path to folder of harmon.ie.Preview.exe>");
                    return;
                }


                // The order of the adds fixes each argument's position on the command line, so
                // inserting or reordering entries moves every later argument.
                java.util.ArrayList cmdLine = new java.util.ArrayList(10);
                cmdLine.add(binFolder);
                cmdLine.add(previewUrl);
                cmdLine.add("previewtype_beldadex_etm");
                cmdLine.add(itemName);
                // Passes the handle of the top-level window that contains parentHandle, not
                // parentHandle itself, as a string.
                ExtLONG topParent = new ExtLONG(JUIUtil.getTopLevelWindow(parentHandle).value);
                String parentHandleStr = topParent.toString();
                cmdLine.add(parentHandleStr);
                cmdLine.add("___argsDelimiter___");
                // Only the first site-collection entry is used. If no configuration resolves, or
                // connect returns null, login parameters come from site itself.
                ISiteConfiguration siteConfiguration = SiteHelper.resolveFullUrlConfiguration(site.getSiteCollectionData(null)[0], true);
                ContentSite loginSite = siteConfiguration != null ? SiteHelper.connect(siteConfiguration) : site;
                if (loginSite == null)
                {
                    loginSite = site;
                }
                // Records where the login parameters begin and end. For example, with 6 entries
                // already present and 4 added, authStart is 6 and authEnd is 10.
                int authStart = cmdLine.size();
                JContentLibraryUtils.addAuthParams(loginSite, cmdLine);
                int authEnd = cmdLine.size();
                
                cmdLine.add(java.lang.Boolean.TRUE.toString());
                cmdLine.add(site.getUrl());
                cmdLine.add("nologin");
                cmdLine.add("nologin");
                cmdLine.add(contentTypeId);
                cmdLine.add(sidebar.getMessageListener().getListenerId());

                string[] cmdLineArr = (String[])cmdLine.toArray(new string[0]);

                java.util.ArrayList logLine = new java.util.ArrayList(cmdLine);
                // Removes entries authStart up to but not including authEnd, so login parameters
                // never reach the log. This only changes the copy; cmdLineArr is already built.
                logLine.subList(authStart, authEnd).clear();
                Log.log(Level.FINE, "OpenBeldadexETM : " + JTextUtil.join(" ", logLine));
                // Closes any open preview window before the new process starts.
                PreviewWindowHandler.syncClose();

                java.lang.Runtime.getRuntime().exec(cmdLineArr);
            }
        }

        public static void close(SideBarViewPart sidebar)
        {
            // Runs syncClose in a scheduled job rather than on the caller's thread.
            SecondJobAnonymousInnerClass2 x = new SecondJobAnonymousInnerClass2();
            x.schedule();
        }

        private class SecondJobAnonymousInnerClass2 : SecondJob
        {
            protected internal override void run()
            {
                PreviewWindowHandler.syncClose();
            }
        }
    }
}
