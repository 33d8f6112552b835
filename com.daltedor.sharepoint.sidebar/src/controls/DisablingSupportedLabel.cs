namespace com.daltedor.sharepoint.sidebar.controls
{
	using ImageKey = com.daltedor.common.ImageKey;
	using Composite = org.eclipse.swt.widgets.Composite;

	/// <summary>
	/// Clickable image label that shows its key's disabled image while disabled and the regular
	/// image again when enabled. A label made without a key keeps whatever image it was given.
	/// </summary>
	public class DisablingSupportedLabel : ClickableLabel
	{
		private readonly ImageKey _imageKey;

		public DisablingSupportedLabel(Composite parent, ImageKey imageKey)
			: this(parent, 0, imageKey)
		{
		}

		public DisablingSupportedLabel(Composite parent, int style, ImageKey imageKey)
			: base(parent, style)
		{
			_imageKey = imageKey;
			if (imageKey != null)
			{
				setImage(imageKey.getImage());
			}
		}

		/// <summary>Class initialisation hook called by subclasses' static constructors.</summary>
		public static void ClassInit()
		{
		}

		public override void setEnabled(bool enabled)
		{
			base.setEnabled(enabled);
			if (_imageKey != null && !isDisposed())
			{
				setImage(enabled ? _imageKey.getImage() : _imageKey.getDisabledImage());
			}
		}
	}
}
