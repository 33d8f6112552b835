/*
 * Owner-draws combo box item text and shows a tooltip for the highlighted item while the list is
 * open. Each time the highlighted item changes, DrawItem hides the old tip, takes new text from
 * the subclass and hands a deferred show call to FormsExt.BeginInvoke on a hidden control. Closing
 * the list resets the tracking and hides the tip.
 */
namespace Daltedor.Harmony.AddIn.UI
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using log4net;
	using Daltedor.Windows.Forms;

	abstract class ComboItemTooltip
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private const int ToolTipDelay = 1000;

		private readonly Control _invoker;
		private readonly ToolTip _toolTip;
		private string _currentText;
		/// <summary>
		/// -1 means no item is tracked, so reopening the list on the same item schedules its tip
		/// again.
		/// </summary>
		private int _tooltipedIndex = -1;

		protected ComboItemTooltip(ComboBox combo, ToolTip tooltip)
		{
			_toolTip = tooltip;

			Combo = combo;

			Combo.DrawItem += LocationCombo_DrawItem;
			Combo.DropDownClosed += LocationCombo_DropDownClosed;

			_invoker = new Control();
			_invoker.CreateControl();
		}

		protected abstract string GetToolTipText (Object item);
		protected abstract void SetGdiCompatible (AccessViolationException e);
		protected ComboBox Combo { get; private set; }

		private static bool IsHoverItemEvent(DrawItemState state)
		{
			// Focus without NoAccelerator counts as the hovered item.
			return (state & DrawItemState.Focus) == DrawItemState.Focus &&
				!((state & DrawItemState.NoAccelerator) == DrawItemState.NoAccelerator);
		}

		private void LocationCombo_DrawItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				e.DrawBackground();

				if (e.Index < 0) return;

				// Draw the text
				string text = Combo.GetItemText(Combo.Items[e.Index]);
				using (SolidBrush b = new SolidBrush(e.ForeColor))
					e.Graphics.DrawString(text, e.Font, b, e.Bounds);

				if (e.Index != _tooltipedIndex && IsHoverItemEvent(e.State))
				{
					_tooltipedIndex = e.Index;

					_toolTip.Hide(Combo);

					object item = Combo.Items[e.Index];
					_currentText = GetToolTipText(item);

					// The captured copy lets a stale callback do nothing once another item with
					// different text replaces _currentText.
					string toolTip = _currentText;

					FormsExt.BeginInvoke(_invoker, ToolTipDelay,
						new MethodInvoker(delegate
						{
							if (!Combo.IsDisposed && toolTip == _currentText)
								ShowToolTip(toolTip, e.Bounds.Left, e.Bounds.Bottom + 30);
						}));
				}

				e.DrawFocusRectangle();
			}
			catch (AccessViolationException ex)
			{
				// The subclass reacts before the exception is rethrown.
				SetGdiCompatible(ex);
				throw;
			}
		}

		private void LocationCombo_DropDownClosed(object sender, EventArgs e)
		{
			_tooltipedIndex = -1;
			_toolTip.Hide(Combo);
		}

		private void ShowToolTip(string text, int x, int y)
		{
			// A callback that fires after the list closes shows nothing.
			if (!Combo.DroppedDown) return;

			_toolTip.Show(text, Combo, x, y);
		}
	}
}
