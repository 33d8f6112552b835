/*
 * Combines an animated loading indicator and a plain text label in one composite, showing one at a
 * time through a stack layout. The constructor builds both panels and leaves the idle text
 * showing. showLoading and hideLoading swap the visible panel and start or stop the animation, so
 * callers only toggle state. Disposal releases the loading control after the composite itself.
 */
using com.daltedor.common;
using global::java.io;
using global::org.eclipse.swt;
using global::org.eclipse.swt.custom;
using global::org.eclipse.swt.graphics;
using global::org.eclipse.swt.layout;
using global::org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class AdvancedLoadingLabel : Composite
	{
		private Label _idleLabel;

		private LoadingLabel _loadingControl;

		private Composite _idleControl;

		private string _loadingText;

		private string _idleText;

		private StackLayout _layout;

		private void createLoadingPanel(InputStream animatedGif, Image nonAnimationImage)
		{
			_loadingControl = new LoadingLabel(this, SWT.NONE, _loadingText, animatedGif, nonAnimationImage);
			_loadingControl.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
		}

		private void createTextPanel()
		{
			_idleControl = new Composite(this, SWT.NONE);
			_idleControl.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
			_idleControl.setLayout(new GridLayout());
			_idleLabel = new Label(_idleControl, SWT.NONE);
			_idleLabel.setText(_idleText);
			_idleLabel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
			_layout.topControl = _idleControl;
			layout();
		}

		public AdvancedLoadingLabel(Composite parent, string idleText, string loadingText, InputStream animatedGif, Image nonAnimationImage)
			: base(parent, 4)
		{
			// The stack layout must exist and be installed before the panels are built, because
			// createTextPanel sets its top control.
			_layout = new StackLayout();
			_idleText = idleText;
			_loadingText = loadingText;
			setLayout(_layout);
			createLoadingPanel(animatedGif, nonAnimationImage);
			// The text panel is built last and becomes the top control, so a new instance starts
			// in the idle state with the animation not running.
			createTextPanel();
		}

		public virtual void setLoadingText(string text)
		{
			_loadingText = text;
		}

		public virtual void setIdleText(string text)
		{
			_idleText = text;
			_idleLabel.setText(text);
			// Relayout is needed so the label resizes to fit the new text.
			layout();
		}

		public virtual void hideLoading()
		{
			// The check makes repeated calls harmless and keeps stop from being called when the
			// animation is not running.
			if (_layout.topControl != _idleControl)
			{
				_layout.topControl = _idleControl;
				_loadingControl.stop();
				layout();
			}
		}

		public virtual void showLoading()
		{
			// Guarding on the top control avoids restarting an animation that is already showing.
			if (_layout.topControl != _loadingControl)
			{
				_layout.topControl = _loadingControl;
				_loadingControl.start();
				layout();
			}
		}

		public override void dispose()
		{
			base.dispose();
			JUIUtil.safeDispose(_loadingControl);
		}
	}
}
