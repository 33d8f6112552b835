using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.social;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	/// <summary>
	/// A tab of the sidebar: besides the tab lifecycle it reports tab events to its listeners and
	/// tells whether the integrated business card may show while it is selected.
	/// </summary>
	public interface ISidebarTab : ITab
	{
		void addListener(ITabListener listener);

		void refresh();

		void onKeyEvent(Event e);

		/// <summary>
		/// Whether the tab is remembered as the one to select on the next start.
		/// </summary>
		bool shouldBeSaved();

		IMicroBloggerInfo getMicroBloggerInfo();

		void createPersonalControl();

		Image getBreadCrumbsImage();

		ISidebarTab.ShowIntegratedBizCardPolicy getShowIntegratedBizCardPolicy();

		[System.Serializable]
		public sealed class ShowIntegratedBizCardPolicy : java.lang.Enum
		{
			public static readonly ShowIntegratedBizCardPolicy SHOW = new ShowIntegratedBizCardPolicy("SHOW", 0);
			public static readonly ShowIntegratedBizCardPolicy Never = new ShowIntegratedBizCardPolicy("Never", 1);
			public static readonly ShowIntegratedBizCardPolicy When_Not_Active = new ShowIntegratedBizCardPolicy("When_Not_Active", 2);

			private ShowIntegratedBizCardPolicy(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			public static ShowIntegratedBizCardPolicy[] values()
			{
				return new ShowIntegratedBizCardPolicy[] { SHOW, Never, When_Not_Active };
			}
		}
	}
}
