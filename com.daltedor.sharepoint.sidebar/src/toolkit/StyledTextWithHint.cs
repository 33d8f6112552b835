/*
 * A StyledText that shows a gray hint through StyledTextDecorator and restyles itself on enable or
 * disable. The constructor applies the CSS colors and the "Edit" class before attaching the
 * decorator.
 */
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;
using java.util;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class StyledTextWithHint : StyledText
	{
		private StyledTextDecorator _hintDecorator;
		
		public override void setEnabled(bool enabled) {
			bool enabled_ = enabled;
			// The one-argument form always asks for focus when enabling.
			setEnabled(enabled_, true);
		}
		
		public StyledTextWithHint(Composite parent, int style) : base(parent, style)
		{
			setBackground(JUIUtil.getCSSColor("background-color"));
            setForeground(JUIUtil.getCSSColor("color"));
			JUIUtil.setCssClassName(this, "Edit");
			_hintDecorator = new StyledTextDecorator(this);
		}
		
		public virtual void setHint(string hint)
		{
			// An empty hint is ignored, so the previous hint stays.
			if (JTextUtil.notEmpty(hint))
				_hintDecorator.setMessage(hint);
		}
		
		public virtual void setEnabled(bool enabled, bool focus)
		{
			bool enabled_ = enabled;
			bool focus_ = focus;
			base.setEnabled(enabled_);
			// Enabling restores editability, CSS colors and class; disabling makes it read-only
			// with fixed dialog colors.
			if (enabled_)
			{
				setEditable(true);
				setBackground(JUIUtil.getCSSColor("background-color"));
				setForeground(JUIUtil.getCSSColor("color"));
				JUIUtil.setCssClassName(this, "Edit");
				if (focus_)
					this.setFocus();
			}
			else
			{
                setEditable(false);
				setBackground(Constants.DIALOG_DEFAULT_BACKGROUND);
				setForeground(Constants.GRAY_TEXT_COLOR);
			}
		}
	}
}
