/*
 * Hosts a browser sidebar tab that shows the K2 worklist. The constructor takes the shared
 * K2ClientAPI instance and, in explorer mode, loads the worklist at once; otherwise loading waits
 * until the tab is selected and no browser process is running. init asks the API for the worklist
 * URL and either navigates to it or shows a connection error. Selection and deselection toggle the
 * search panel through hideSearchPanel.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.logging;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.tabs
{
    public class K2Tab : BrowserHostTab
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        protected internal K2ClientAPI _k2Api;

        [LineNumberTable(new byte[]
		{
			159, 136, 162, 252, 60, 236, 69, 110,
			105
		})]
        public K2Tab(SideBarViewPart sidebar, Composite parent)
            : base(sidebar, parent, BrowserHostPlugins.BasicPlugin, 0, getK2TabName(), JWebUtil.AboutBlankUrl, false)
        {
            _k2Api = K2ClientAPI.Instance;
            // Only explorer mode loads during construction; other modes defer the first load to
            // onSelect.
            if (_sidebar.isExplorer())
            {
                init();
            }
        }

        [LineNumberTable(new byte[]
		{
			159, 134, 130, 113
		})]
        private static string getK2TabName()
        {
            string tabName = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getK2WorklistTabName();
            // A missing or empty branded name falls back to the default tab name.
            return !JTextUtil.notEmpty(tabName) ? SideBarMessages_DoNotTranslate.K2TabName : tabName;
        }

        [LineNumberTable(new byte[]
		{
			159, 132, 98, 109, 105, 143, 127, 15,
			98, 118, 183
		})]
        private void init()
        {
            try
            {
                string worklistUrl = _k2Api.getWorklistUrl();
                if (JTextUtil.notEmpty(worklistUrl))
                {
                    _browserHost.navigate(worklistUrl);
                }
                else
                {
                    // An empty URL counts as a failed connection, so no navigation happens and the
                    // fixed error body is shown.
                    _browserHost.showErrorMessage(SideBarMessages_DoNotTranslate.K2_FailedToConnectTitle, SideBarMessages_DoNotTranslate.K2_FailedToConnectBody);
                }
            }
            catch (System.Exception ex)
            {
                System.Exception ex1 = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                Log.log(Level.SEVERE, "Failed to return worklist", ex1);
                // The error view shows the exception's message rather than the fixed body text.
                _browserHost.showErrorMessage(SideBarMessages_DoNotTranslate.K2_FailedToConnectTitle, Throwable.instancehelper_getMessage(ex1));
                return;
            }
        }

        [LineNumberTable(64)]
        public virtual bool isRunning()
        {
            return _browserHost.isBrowserProcessRunning();
        }

        [LineNumberTable(new byte[]
		{
			159, 137, 103, 26
		})]
        static K2Tab()
        {
            Log = Logger.getLogger(ByteCodeHelper.getClassFromTypeHandle(typeof (K2Tab).TypeHandle).getName());
        }

        /// <summary>
        /// Commands sent to this tab are ignored.
        /// </summary>
        [LineNumberTable(55)]
        public override void command(string commandName, string[] commandArg)
        {
        }

        [LineNumberTable(new byte[]
		{
			159, 128, 162, 105
		})]
        public override void onActivate()
        {
            recordHistoryItem();
        }

        [LineNumberTable(new byte[]
		{
			159, 125, 98, 118, 103, 106
		})]
        public override void onSelect()
        {
            // Outside explorer mode, the worklist is loaded again only when the browser process
            // has stopped, so selecting a live tab does not reload it.
            if (!_sidebar.isExplorer() && !isRunning())
            {
                init();
            }
            hideSearchPanel(true);
        }

        [LineNumberTable(new byte[]
		{
			159, 123, 66, 104
		})]
        public override bool onDeselect()
        {
            hideSearchPanel(false);
            // The tab never refuses to be deselected.
            return true;
        }
    }
}
