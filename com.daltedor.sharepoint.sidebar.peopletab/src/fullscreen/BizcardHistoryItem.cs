using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.peopletab.fullscreen
{
	/// <summary>
	/// History entry of a person's full-screen business card; going back to it shows that
	/// person's card again in the people tab.
	/// </summary>
	public class BizcardHistoryItem : IHistoryItem.Adapter
	{
		private ICardInfo _user;

		public BizcardHistoryItem(ICardInfo user)
		{
			_user = user;
		}

		/// <summary>
		/// The full-screen source keeps its entry current when the shown person changes.
		/// </summary>
		public virtual void setUser(ICardInfo user)
		{
			_user = user;
		}

		public override string getTitle()
		{
			return _user.getDisplayName();
		}

		public override Image getIcon()
		{
			return _user.getImage();
		}

		public override bool isSocialServerRelated()
		{
			return true;
		}

		public override void navigate(SideBarViewPart viewPart, IProgressMonitor monitor)
		{
			base.navigate(viewPart, monitor);
			JUIUtil.syncExec(new DisplayRunnable(this, viewPart));
		}

		internal class DisplayRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly BizcardHistoryItem _item;

			private readonly SideBarViewPart _viewPart;

			internal DisplayRunnable(BizcardHistoryItem item, SideBarViewPart viewPart)
			{
				_item = item;
				_viewPart = viewPart;
			}

			public virtual void run()
			{
				IPeopleTab peopleTab = _viewPart.getPeopleTab();
				if (peopleTab != null)
				{
					peopleTab.displayBizcard(_item._user);
				}
			}
		}
	}
}
