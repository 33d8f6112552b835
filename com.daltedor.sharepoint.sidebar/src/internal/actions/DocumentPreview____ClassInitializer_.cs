/*
 * Background job that builds the command line for the external preview process. It then either
 * sends that command line to the running preview window or launches a new process. The arguments
 * are positional: executable, preview URL, preview type, name, owner window handle and a
 * delimiter. After the delimiter come the authentication parameters, the preview-support flag, the
 * site URL, two login values, extra arguments and the message listener id. Only the part up to the
 * delimiter is logged. The final block chooses between messaging the existing window, closing it
 * and relaunching, or doing nothing.
 */
using com.daltedor.sharepoint.sidebar;
using ikvm.@internal;
using java.util.@logging;
using org.eclipse.core.runtime.jobs;
using org.eclipse.swt.@internal;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.win32.prefs;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using java.io;
using java.lang;
using java.util;
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    public partial class DocumentPreview
    {
        internal sealed partial class OpenPreviewJob : SecondJob
        {
            private SideBarViewPart sidebar;

            private DocumentItem item;

            private string previewType;

            private ExtLONG parentHandle;

            private bool onlyIfOpened;

            private LONG previewPopupOwnerWindow;

            internal OpenPreviewJob(bool noThrow, SideBarViewPart sidebar, DocumentItem item, string previewType, ExtLONG parentHandle, bool onlyIfOpened, LONG previewPopupOwnerWindow)
                : base(noThrow)
            {
                this.sidebar = sidebar;
                this.item = item;
                this.previewType = previewType;
                this.parentHandle = parentHandle;
                this.onlyIfOpened = onlyIfOpened;
                this.previewPopupOwnerWindow = previewPopupOwnerWindow;
            }

            protected internal override void run()
            {
                // The item is recorded on the handler before any early return, so it is set even
                // if the executable cannot be found.
                sidebar.getDocumentPreviewHandler().setItem(item);
                string binFolderDocumentPreview = JFileUtil.getAppPath("harmon.ie.Preview.exe");
                if (JTextUtil.IsNullOrEmpty(binFolderDocumentPreview))
                {
                    Log.log(Level.SEVERE, "getBinFolderDocumentPreview - failed to locate binFolder. Hint: set -DbinFolder=<path to folder of harmon.ie.Preview.exe>");
                    return;
                }
                ArrayList arrayList = new ArrayList(10);
                arrayList.add(binFolderDocumentPreview);
                // The array is passed to getPreviewUrl, and indexes 0, 1 and 2 are read back
                // afterwards. The preview type and the two login values are whatever the array
                // holds after the call, starting from "nologin" for both logins.
                string[] uriFileHost_UserPass = new string[3]
                {
                    previewType,
                    "nologin",
                    "nologin"
                };
                string previewUrl = item.getPreviewUrl(uriFileHost_UserPass);
                arrayList.add(previewUrl);
                arrayList.add(uriFileHost_UserPass[0]);
                arrayList.add(((ViewItem)item).getName());
                // The top-level window of parentHandle, as a string. It is also compared below
                // with the owner handle stored in the registry to decide whether the running
                // window can be reused.
                string ownerHandle = new ExtLONG(JUIUtil.getTopLevelWindow(parentHandle).value).ToString();
                arrayList.add(ownerHandle);
                arrayList.add("___argsDelimiter___");
                ISiteConfiguration siteConfiguration = SiteHelper.resolveFullUrlConfiguration(item.getSiteUrlFromSP(), true);
                // The connection from the resolved full-URL configuration is preferred. The item's
                // own site is used when no configuration resolves or connect returns null.
                ContentSite contentSite = siteConfiguration != null ? SiteHelper.connect(siteConfiguration) : null;
                if (contentSite == null)
                {
                    contentSite = item.getSite();
                }
                JContentLibraryUtils.addAuthParams(contentSite, arrayList);
                ISiteConfiguration.ePreviewStatus ePreviewStatus = item.getConfiguration().supportsPreview();
                // "true" only when the configured preview status is Default; any other status
                // yields "false".
                arrayList.add(ePreviewStatus != ISiteConfiguration.ePreviewStatus.Default ? java.lang.Boolean.FALSE.ToString() : java.lang.Boolean.TRUE.ToString());
                arrayList.add(item.getConfiguration().getSiteUrl());
                arrayList.add(uriFileHost_UserPass[1]);
                arrayList.add(uriFileHost_UserPass[2]);
                string extraArgs = (string)item.getData("extraArgs");
                // An empty value is replaced by the literal "extraArgs", so every later argument
                // keeps its position.
                arrayList.add((!JTextUtil.notEmpty(extraArgs)) ? "extraArgs" : extraArgs);
                arrayList.add(sidebar.getMessageListener().getListenerId());
                string[] array = (string[])arrayList.toArray(new string[0]);
                // Used for logging: subList(0, index + 1) keeps everything up to and including the
                // delimiter, leaving the authentication values out of the log.
                int argsDelimiterIndex = arrayList.indexOf("___argsDelimiter___");
                Log.log(Level.FINE, new StringBuilder().append("DocumentPreview : ").append(JTextUtil.join(" ", arrayList.subList(0, argsDelimiterIndex + 1))).ToString());
                // Cases: with no window (value 0), a process starts only when onlyIfOpened is
                // false. With a window and memory over the limit, the window is closed and a
                // process starts even if onlyIfOpened is true. With the same stored owner, the
                // arguments are sent as a message. With a different owner, the window is replaced
                // only when onlyIfOpened is false; otherwise nothing happens.
                bool startProcess = !onlyIfOpened;
                bool closeExisting = false;
                if (previewPopupOwnerWindow.value != 0L)
                {
                    string storedOwnerHandle = RegistryPreferences.getInstance().get("previewPopupOwnerWindowHandle", "0");
                    if (previewProcessMemoryTooHigh())
                    {
                        closeExisting = true;
                        startProcess = true;
                    }
                    else if (storedOwnerHandle.Equals(ownerHandle))
                    {
                        PreviewWindowHandler.sendMessageToNetApp(previewPopupOwnerWindow, array);
                        startProcess = false;
                    }
                    else if (!onlyIfOpened)
                    {
                        closeExisting = true;
                        startProcess = true;
                    }
                }
                if (closeExisting)
                {
                    PreviewWindowHandler.syncClose();
                }
                if (startProcess)
                {
                    // The watcher is started only after a process has actually been launched.
                    Runtime.getRuntime().exec(array);
                    testDisablePreview();
                }
            }
        }
    }
}
