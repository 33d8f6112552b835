using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events.bizcard;
using java.util.logging;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.peopletab.controls.repeater
{
	/// <summary>
	/// Lists people as business cards; listeners added here hear the events of every card, also of
	/// cards made later.
	/// </summary>
	public class UserProfileRepeater : Repeater
	{
		private static readonly Logger Log = Logger.getLogger(typeof(UserProfileRepeater).FullName);

		private readonly java.util.List _bizcardListeners = new java.util.ArrayList();

		public UserProfileRepeater(Composite parent, RepeaterControlType controlType)
			: base(parent, new UserProfileRepeaterItemTemplate(), controlType)
		{
		}

		public virtual void addBizcardListener(IBizcardListener listener)
		{
			_bizcardListeners.add(listener);
			foreach (Control c in getTemplateControls())
			{
				if (c is BaseProfileCard)
				{
					((BaseProfileCard)c).addBizcardListener(listener);
				}
			}
		}

		protected internal override void onControlCreated(Control control, RepeaterItem item)
		{
			if (!(control is BaseProfileCard))
			{
				return;
			}
			java.util.Iterator it = _bizcardListeners.iterator();
			while (it.hasNext())
			{
				((BaseProfileCard)control).addBizcardListener((IBizcardListener)it.next());
			}
		}

		protected internal override void onControlCreationFailed(System.Exception e)
		{
			Log.log(Level.SEVERE, "Creating a business card failed", e);
		}
	}
}
