/*
 * Forwards search-topic events to the embedded browser. When the collage tab reports it is ready,
 * the tag goes into a runnable passed to JUIUtil.asyncExec, and that runnable calls the page's
 * setSearchTopic JavaScript function with the tag.
 */
using System;

using JUIUtil = com.daltedor.common.JUIUtil;
using SRunnable = com.daltedor.common.SRunnable;
using BrowserHost = com.daltedor.sharepoint.sidebar.controls.BrowserHost;

namespace com.daltedor.sharepoint.sidebar.tabs {

	public class CollageSearchTopicsEventHandler : ICollageEventHandler.CollageEventHandlerAdapter {
		private const System.String JS_FUNC_SETSEARCHTOPIC = "setSearchTopic";

		internal readonly BrowserHost _browserHost;

		private readonly BaseCollageTab _tab;

		public CollageSearchTopicsEventHandler(BrowserHost browserHost, BaseCollageTab tab) {
_browserHost = browserHost;
_tab = tab;
		}

		public override void onSearchTopic(System.String tag) {
            // Events that arrive before the collage is ready are dropped, not kept for later.
            if (_tab.isCollageReady()) {
                JUIUtil.asyncExec(new SearchTopicRunnable(this, tag));
            }
		}

/// <summary>
/// Holds the handler and tag so that unsafeRun can make the browser call later.
/// </summary>
internal class SearchTopicRunnable : SRunnable {
				internal SearchTopicRunnable(CollageSearchTopicsEventHandler csteh, System.String str) {
					handler = csteh;
					topic = str;
				}

public override void unsafeRun() {
				   // The tag is passed as a one-element argument array.
				   handler._browserHost.invokeJavaScript(JS_FUNC_SETSEARCHTOPIC, false, new System.String[]{topic});
				}

internal CollageSearchTopicsEventHandler handler;
private System.String topic;
			}
}
}
