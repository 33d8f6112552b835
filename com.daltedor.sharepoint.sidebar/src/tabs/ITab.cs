/*
 * A disposable sidebar tab exposing its control, identity and selection lifecycle callbacks.
 */
using org.eclipse.swt.widgets;
using org.eclipse.ui.services;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.tabs {

	public interface ITab : Disposable, IDisposable {
		Control getControl();
		string getTabId();
		string getTabName();
		void onSelect();
		void onActivate();
		/// <summary>
		/// The only selection callback that returns a result.
		/// </summary>
		bool onDeselect();
		bool hasUpdates();
		bool shouldHide();
		bool selectOnStartup();
	}
}
