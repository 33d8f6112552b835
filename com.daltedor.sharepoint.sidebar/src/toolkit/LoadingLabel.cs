namespace com.daltedor.sharepoint.sidebar.toolkit
{
	using AnimationHelper = com.daltedor.common.AnimationHelper;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using InputStream = java.io.InputStream;
	using SWT = org.eclipse.swt.SWT;
	using Image = org.eclipse.swt.graphics.Image;
	using GridData = org.eclipse.swt.layout.GridData;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Label = org.eclipse.swt.widgets.Label;

	/// <summary>
	/// An animated loading indicator followed by a text. The animation runs between start and
	/// stop; while stopped the still image is shown.
	/// </summary>
	public class LoadingLabel : Composite
	{
		private readonly Label _imageLabel;
		private readonly Label _textLabel;
		private readonly AnimationHelper _animation;

		public LoadingLabel(Composite parent, int style, string text, InputStream animatedGif, Image nonAnimationImage)
			: base(parent, style)
		{
			GridLayout layout = new GridLayout(2, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			setLayout(layout);
			_imageLabel = new Label(this, SWT.NONE);
			_imageLabel.setImage(nonAnimationImage);
			_imageLabel.setLayoutData(new GridData(SWT.BEGINNING, SWT.CENTER, false, false));
			_textLabel = new Label(this, SWT.WRAP);
			_textLabel.setText(text ?? "");
			_textLabel.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
			_animation = animatedGif == null ? null : new AnimationHelper(_imageLabel, animatedGif, nonAnimationImage);
			JUIUtil.setCssClassName(this, "LoadingLabel");
		}

		public virtual void setText(string text)
		{
			_textLabel.setText(text ?? "");
			layout();
		}

		public virtual string getText()
		{
			return _textLabel.getText();
		}

		public virtual void start()
		{
			if (_animation != null && !isDisposed())
			{
				_animation.start();
			}
		}

		public virtual void stop()
		{
			if (_animation != null && !_imageLabel.isDisposed())
			{
				_animation.stop();
			}
		}

		public override void dispose()
		{
			if (_animation != null)
			{
				_animation.dispose();
			}
			base.dispose();
		}
	}
}
