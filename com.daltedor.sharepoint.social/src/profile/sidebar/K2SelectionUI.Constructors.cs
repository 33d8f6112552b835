namespace com.daltedor.sharepoint.social.profile.sidebar
{
	using SecondJob = com.daltedor.common.SecondJob;
	using K2SelectionEvent = com.daltedor.sharepoint.sidebar.messaging.K2SelectionEvent;
	using MouseListener = org.eclipse.swt.events.MouseListener;
	using Composite = org.eclipse.swt.widgets.Composite;

	public partial class K2SelectionUI
	{
		/// <summary>The K2 panel shows its task in full only; it has no minimized or summary state.</summary>
		private static readonly bool SUPPORT_STATES = false;

		/// <summary>The size button of the title switches between the panel's states.</summary>
		private MouseListener SIZE_ICON_FULL_HEIGHT
		{
			get { return _sizeButtonListener; }
		}

		/// <summary>The sidebar's workflow panel: the K2 task of the item selected in the mail client.</summary>
		public K2SelectionUI(Composite wrap, Composite parent, int style, bool openMinimized)
			: base(parent, style, wrap, openMinimized)
		{
			_k2Full = new K2FullComposite(this, _fullviewWrap);
		}

		internal partial class LoadDataJob
		{
			internal LoadDataJob(K2SelectionUI owner, bool noThrow, K2SelectionEvent selectionEvent)
				: base(noThrow)
			{
				_owner = owner;
				_selectionEvent = selectionEvent;
			}
		}
	}
}
