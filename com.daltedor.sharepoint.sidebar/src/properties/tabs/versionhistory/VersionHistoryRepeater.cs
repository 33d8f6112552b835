namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
	using BaseProfileCard = com.daltedor.sharepoint.sidebar.controls.BaseProfileCard;
	using Repeater = com.daltedor.sharepoint.sidebar.controls.repeater.Repeater;
	using RepeaterItem = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem;
	using IBizcardListener = com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;

	/// <summary>
	/// Lists a document's versions as version cards; listeners added here hear the events of
	/// every card (restore, delete ...).
	/// </summary>
	public class VersionHistoryRepeater : Repeater
	{
		private static readonly Logger Log = Logger.getLogger(typeof(VersionHistoryRepeater).FullName);

		private readonly java.util.List _bizcardListeners = new java.util.ArrayList();

		public VersionHistoryRepeater(Composite parent, RepeaterControlType controlType)
			: base(parent, new VersionHistoryRepeaterItemTemplate(), controlType)
		{
		}

		public virtual void addBizcardListener(IBizcardListener listener)
		{
			_bizcardListeners.add(listener);
			foreach (Control c in getTemplateControls())
			{
				((BaseProfileCard)c).addBizcardListener(listener);
			}
		}

		protected internal override void onControlCreated(Control control, RepeaterItem item)
		{
			java.util.Iterator it = _bizcardListeners.iterator();
			while (it.hasNext())
			{
				((BaseProfileCard)control).addBizcardListener((IBizcardListener)it.next());
			}
		}

		protected internal override void onControlCreationFailed(System.Exception e)
		{
			Log.log(Level.SEVERE, "Creating a version card failed", e);
		}
	}
}
