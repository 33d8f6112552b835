/*
 * Specializes DynamicBizCard by leaving the right panel empty and ignoring registerControl calls.
 * After construction it queues a layout of the parent on the UI thread, so the parent is re-laid
 * out once the card's controls exist.
 */
using System;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	/// <summary>
	/// Provides the mechanism to show the profile card. Specialization of the DynamicBizCard.
	/// </summary>
	public class FullProfileCard : DynamicBizCard
	{
		
		private static readonly java.util.logging.Logger Log;

		/// <summary>
		/// Computed once in the static constructor from JUIUtil.scale(300).
		/// </summary>
		private static readonly int MAX_EXTRAINFO_ITEM_LENGTH;

		public FullProfileCard(com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo userInfo, org.eclipse.swt.events.SelectionListener nameSelectionListener, org.eclipse.swt.widgets.Composite parent):base(userInfo, nameSelectionListener, parent)
		{
			// asyncExec defers the parent's layout until after this constructor and the base-class
			// setup have returned.
			com.daltedor.common.JUIUtil.asyncExec(new LayoutParentRunnable(parent));
		}
		
		static FullProfileCard()
		{
			Log = java.util.logging.Logger.getLogger(typeof(FullProfileCard).FullName);
			MAX_EXTRAINFO_ITEM_LENGTH = com.daltedor.common.JUIUtil.scale(300);
		}
		
		public override void  registerControl(org.eclipse.swt.widgets.Control control)
		{
		}
		
		protected internal override void  createRightPanel()
		{}
		
		internal class LayoutParentRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly org.eclipse.swt.widgets.Composite parent;
			
			internal LayoutParentRunnable(org.eclipse.swt.widgets.Composite c)
			{
				this.parent = c;
			}
			
			public virtual void  run()
			{
				// The parent may be disposed before the queued runnable runs, so layout is skipped
				// in that case.
				if (!parent.isDisposed())
				{
					parent.layout(true, true);
				}
				return ;
			}
		}
	}
}
