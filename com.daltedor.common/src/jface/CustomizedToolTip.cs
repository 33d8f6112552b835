/*
 * Builds the popup content for a tooltip that shows an icon, an optional bold header and optional
 * text, where the text can act as a link to a stored URL. The constructor forwards to another
 * overload. init stores the header, text, image and URL, which createToolTipContentArea reads each
 * time the popup is built. A press on the linked text goes to LinkMouseListener, which schedules
 * LaunchUrlRunnable, and that runnable reads _url back through its two owner references.
 * createWrapTextTooltip is a separate builder for a plain wrapping label capped at a given width.
 */
using java.lang;
using com.daltedor.common.controls;
using com.daltedor.common.ui.widgets;
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.program;
using org.eclipse.swt.widgets;
using com.daltedor.common.jface.window;

namespace com.daltedor.common.jface
{
	public partial class CustomizedToolTip : com.daltedor.common.jface.window.ToolTip
	{
		/// <summary>
		/// Milliseconds passed to setHideDelay in init.
		/// </summary>
		private const int HideDelay = 4000;
		
		private string _header;
		
		private string _text;
		
		private Image _image;
		
		private string _url;
		
		public CustomizedToolTip(Control control, string header, string text) : this(control, 1, false, header, text, null, "")
		{
		}
		
		/// <summary>
		/// The popup appears with no delay, hides on any mouse press and otherwise hides after
		/// HideDelay.
		/// </summary>
		private void init(string header, string text, Image image, string url)
		{
			_header = header;
			_text = text;
			_image = image;
			_url = url;
			setHideDelay(HideDelay);
			setHideOnMouseDown(true);
			setPopupDelay(0);
		}
		
		/// <summary>
		/// Hook for subclasses. The returned composite is added as the last child of the content
		/// area and given a zero-size RowData.
		/// </summary>
		protected internal virtual Composite createContentArea(Composite parent)
		{
			return new Composite(parent, SWT.NONE);
		}
		
		protected internal override Composite createToolTipContentArea(Event event_, Composite parent, object createState)
		{
			Composite parent2 = new Composite(parent, SWT.NONE);
			RowLayout rowLayout = new RowLayout();
			rowLayout.justify = true;
			rowLayout.fill = true;
			rowLayout.type = 256;
			parent2.setLayout(rowLayout);
			CLabel cLabel = new CLabel(parent2, SWT.LEFT);
			// A null _image falls back to the image registered in JFaceResources under the given
			// key.
			Image image;
			if (_image != null)
			{
				image = _image;
			}
			else
			{
				image = JFaceResources.getImage("dialog_messasge_warning_image");
			}
			cLabel.setImage(image);
			((Control)cLabel).setLayoutData(new RowData());
			// Header and text labels are created only for non-empty strings, so with both empty
			// the tooltip shows just the icon.
			if (JTextUtil.notEmpty(_header))
			{
				cLabel = new CLabel(parent2, SWT.LEFT);
				cLabel.setText(_header);
				cLabel.setFont(JUIUtil.createBoldFont(JFaceResources.getFontRegistry().defaultFont()));
				((Control)cLabel).setLayoutData(new RowData());
			}
			if (JTextUtil.notEmpty(_text))
			{
				cLabel = new CLabel(parent2, SWT.LEFT);
				cLabel.setText(_text);
				((Control)cLabel).setLayoutData(new RowData());
				// Link styling and the click listener go only on the text label. A URL with empty
				// text therefore has nothing to click.
				if (JTextUtil.notEmpty(_url))
				{
					((Control)cLabel).setForeground(JUIUtil.getLinkColor());
					JUIUtil.setCssClassName((Widget)cLabel, "Link");
					((Control)cLabel).setCursor(((Widget)cLabel).getDisplay().getSystemCursor(SWT.CURSOR_HAND));
					((Control)cLabel).addMouseListener(new CustomizedToolTip.LinkMouseListener(this));
				}

			}
			((Control)createContentArea(parent2)).setLayoutData(new RowData(new Point(0, 0)));
			((Control)parent2).moveAbove(null);
			JUIUtil.setCssClassName((Widget)parent2, "CustomToolTip", true);
			return parent2;
		}
		
		/// <summary>
		/// The label's width hint is the smaller of the text's single-line pixel width and
		/// maxWidth. Short text keeps its natural width and longer text wraps: a 600-pixel line
		/// with maxWidth 300 gets width 300 and breaks onto more lines.
		/// </summary>
		protected internal virtual Composite createWrapTextTooltip(Composite parent, com.daltedor.common.jface.CustomTooltipData dispData, int maxWidth)
		{
			Composite parent2 = new Composite(parent, SWT.NONE);
			RowLayout rowLayout = new RowLayout();
			rowLayout.justify = true;
			rowLayout.fill = true;
			rowLayout.type = 256;
			parent2.setLayout(rowLayout);
			Label label = new Label(parent2, SWT.LEFT | SWT.WRAP);
			label.setText(dispData.text);
			RowData rowData = new RowData();
			// The GC is used only to measure text. It is disposed in the finally block so its
			// native resource is released even if measuring throws.
			GC gC = new GC(label);
			try
			{
				rowData.width = Math.min(gC.textExtent(dispData.text).x, maxWidth);
			}
			finally
			{
				((Resource)gC).dispose();
			}
			((Control)label).setLayoutData(rowData);
			((Control)createContentArea(parent2)).setLayoutData(new RowData(new Point(0, 0)));
			((Control)parent2).moveAbove(null);
			return parent2;
		}

		internal class LinkMouseListener : MouseAdapter
		{
			internal CustomizedToolTip _owner;

			internal LinkMouseListener(CustomizedToolTip customizedToolTip) : base()
			{
				this._owner = customizedToolTip;
			}

			/// <summary>
			/// A press of any mouse button schedules the launch through JUIUtil.asyncExec with a
			/// 500L argument. Because init sets hide-on-mouse-down, the same press also hides the
			/// tooltip.
			/// </summary>
			public override void mouseDown(MouseEvent e)
			{
				JUIUtil.asyncExec(500L, new CustomizedToolTip.LinkMouseListener.LaunchUrlRunnable(this));
			}

			internal class LaunchUrlRunnable : java.lang.Object, Runnable
			{
				internal CustomizedToolTip.LinkMouseListener _owner;

				internal LaunchUrlRunnable(CustomizedToolTip.LinkMouseListener listener)
				{
					this._owner = listener;
				}

				/// <summary>
				/// Reaches the URL through the listener's owner and then the tooltip.
				/// Program.launch hands the string to the operating system's associated program.
				/// </summary>
				public void run()
				{
					Program.launch(this._owner._owner._url);
				}
			}
		}
	}

}
