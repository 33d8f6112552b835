using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.UI
{
	/// <summary>
	/// Holds several controls on one shelf, one tab per control, and shows the selected one.
	/// </summary>
	public class ShelfControl : UserControl
	{
		private readonly TabControl _tabs;

		/// <summary>
		/// Raised with the newly shown control whenever the selection changes, by the user or by
		/// SelectedControl.
		/// </summary>
		public event Action<Control> OnControlSelected;

		public ShelfControl()
		{
			_tabs = new TabControl { Dock = DockStyle.Fill };
			_tabs.SelectedIndexChanged += delegate
			{
				var handler = OnControlSelected;
				if (handler != null && SelectedControl != null) handler(SelectedControl);
			};
			Controls.Add(_tabs);
		}

		/// <summary>
		/// Moves the control onto a new tab with the given title; the first control added is the
		/// one shown.
		/// </summary>
		public void AddControl(string title, Control control)
		{
			var page = new TabPage(title);
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
			_tabs.TabPages.Add(page);
		}

		/// <summary>
		/// Null when nothing is shown. Setting a control that is not on the shelf changes nothing.
		/// </summary>
		public Control SelectedControl
		{
			get
			{
				var page = _tabs.SelectedTab;
				return page != null && page.Controls.Count > 0 ? page.Controls[0] : null;
			}
			set
			{
				foreach (TabPage page in _tabs.TabPages)
				{
					if (page.Controls.Contains(value))
					{
						_tabs.SelectedTab = page;
						return;
					}
				}
			}
		}
	}
}
