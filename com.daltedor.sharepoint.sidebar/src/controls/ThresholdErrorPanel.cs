namespace com.daltedor.sharepoint.sidebar.controls
{
    [global::IKVM.Attributes.Implements(new global::System.String[] {"com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler"})]
    public class ThresholdErrorPanel : global::com.daltedor.sharepoint.sidebar.controls.TopmostErrorPanel, global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler
    {
        // Title label, created once in the constructor; its text is replaced each time a threshold
        // error is handled.
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::org.eclipse.swt.widgets.Label _errorTitle;

        // Message label that carries the embedded images, so the PaintObject listeners registered
        // on it build up unless they are removed.
        private global::com.daltedor.common.controls.StyledLabel _errorText;

        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 134, 98, 107, 105, 110, 116, 125, 124, 117, 125, 119})]
        public ThresholdErrorPanel(global::com.daltedor.common.controls.StackLayoutContainer parent, global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar)
            : base(parent, sidebar)
        {
            // Both labels sit in one container that fills the panel's width, is centered
            // vertically, and keeps a scaled 10-pixel gap between title and message.
            global::com.daltedor.common.controls.TightContainer tightContainer = new global::com.daltedor.common.controls.TightContainer(this, global::org.eclipse.swt.SWT.NONE);
            tightContainer.setVerticalSpacing(global::com.daltedor.common.JUIUtil.scale(10));
            tightContainer.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.CENTER, true, true));
            // The title is one font step larger than the message text and is then made bold.
            this._errorTitle = (global::org.eclipse.swt.widgets.Label)global::com.daltedor.common.JUIUtil.resizeFont(new global::org.eclipse.swt.widgets.Label(tightContainer, global::org.eclipse.swt.SWT.CENTER | global::org.eclipse.swt.SWT.WRAP), 2);
            this._errorTitle.setFont(global::com.daltedor.common.JUIUtil.createBoldFont(this._errorTitle.getFont()));
            // The labels fill the width but take no extra height, so wrapped text is laid out
            // against the panel's width.
            this._errorTitle.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.FILL, true, false));
            // The message font is resized by 1, one step less than the title, and keeps its normal
            // weight.
            this._errorText = (global::com.daltedor.common.controls.StyledLabel)global::com.daltedor.common.JUIUtil.resizeFont(new global::com.daltedor.common.controls.StyledLabel(tightContainer, global::org.eclipse.swt.SWT.WRAP | global::org.eclipse.swt.SWT.CENTER), 1);
            this._errorText.setLayoutData(new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.FILL, true, false));
        }


		// The glyph ascent is the image height minus a scaled 2 pixels, with no descent, and the
		// advance is the image width. For a 16x16 image at scale 1 this gives ascent 14 and width
		// 16, so the image drawn by ImagePaintListener extends 2 pixels below the baseline.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 128, 161, 67, 103, 115, 104, 104, 127, 1, 104, 240, 69})]
		private static void insertImage(global::com.daltedor.common.controls.StyledLabel styled, global::org.eclipse.swt.graphics.Image image, char imageKey)
		{
			global::org.eclipse.swt.custom.StyleRange styleRange = new global::org.eclipse.swt.custom.StyleRange();
			// The style covers only the first occurrence of imageKey; if the key is absent,
			// IndexOf returns -1 and the range start is invalid.
			styleRange.start = ((global::org.eclipse.swt.custom.StyledText)styled).getText().IndexOf(imageKey);
			// Only the single placeholder character is restyled, so the text around it keeps its
			// normal metrics.
			styleRange.length = 1;
			global::org.eclipse.swt.graphics.Rectangle bounds = image.getBounds();
			((global::org.eclipse.swt.graphics.TextStyle)styleRange).metrics = new global::org.eclipse.swt.graphics.GlyphMetrics(bounds.height - global::com.daltedor.common.JUIUtil.scale(2), 0, bounds.width);
			((global::org.eclipse.swt.custom.StyledText)styled).setStyleRange(styleRange);
			((global::org.eclipse.swt.custom.StyledText)styled).addPaintObjectListener(new global::com.daltedor.sharepoint.sidebar.controls.ThresholdErrorPanel.ImagePaintListener(styleRange, image));
		}
		

		// Called by the base class only for TOPMOST errors; the return value decides whether the
		// panel is raised.
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 131, 130, 105, 131, 113, 145, 119, 119})]
		protected internal override bool onHandleError(global::System.String title, global::System.String msg, global::System.Exception ex)
		{
			bool result;
			// Only threshold exceptions are shown here; anything else is declined so other
			// handlers can take it.
			if (!global::com.daltedor.sharepoint.sidebar.model.NavigationContent.isThresholdException(ex))
			{
				result = false;
			}
			else
			{
				this._errorTitle.setText(global::com.daltedor.sharepoint.sidebar.controls.Messages.ThresholdErrorTitle);
				((global::org.eclipse.swt.custom.StyledText)this._errorText).setText(global::com.daltedor.sharepoint.sidebar.controls.Messages.ThresholdErrorMessage);
				// Without this removal, each handled error would add another pair of listeners,
				// and the images would be drawn again by every stale listener.
				foreach (global::org.eclipse.swt.widgets.Listener listener in ((global::org.eclipse.swt.custom.StyledText)this._errorText).getListeners(global::org.eclipse.swt.custom.ST.PaintObject))
				{
					// getListeners returns untyped wrappers, so the typed listener is unwrapped to
					// test its class; listeners of any other type stay registered.
					object eventListener = (listener is global::org.eclipse.swt.widgets.TypedListener) ? (object)((global::org.eclipse.swt.widgets.TypedListener)listener).getEventListener() : null;
					if (eventListener is global::com.daltedor.sharepoint.sidebar.controls.ThresholdErrorPanel.ImagePaintListener)
					{
						((global::org.eclipse.swt.custom.StyledText)this._errorText).removePaintObjectListener((global::org.eclipse.swt.custom.PaintObjectListener)eventListener);
					}
				}
				// Text must be set before inserting images because insertImage looks up the
				// placeholder positions in the current text.
				ThresholdErrorPanel.insertImage(this._errorText, global::com.daltedor.common.FabricImages.__nab8de1fbf4ac7e4ae1054484.getImage(), '\u0001');
				ThresholdErrorPanel.insertImage(this._errorText, global::com.daltedor.common.FabricImages.__n69e83a189f7652c3539c440a.getImage(), '\u0002');
				// Returning true lets handleError lay out the panel and make it the top control.
				result = true;
			}
			return result;
		}
		
		
		// One instance is created per inserted image and holds that image together with the style
		// range marking its placeholder.
		[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
        [global::IKVM.Attributes.EnclosingMethod(null, "insertImage", "(Lcom.daltedor.common.controls.StyledLabel;Lorg.eclipse.swt.graphics.Image;C)V")]
        [global::IKVM.Attributes.Implements(new global::System.String[] {"org.eclipse.swt.custom.PaintObjectListener"})]
        internal class ImagePaintListener : global::java.lang.Object, global::org.eclipse.swt.custom.PaintObjectListener
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private global::org.eclipse.swt.custom.StyleRange _styleRange;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private global::org.eclipse.swt.graphics.Image _image;


            [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 142, 98, 239, 160, 64})]
            internal ImagePaintListener(global::org.eclipse.swt.custom.StyleRange sr, global::org.eclipse.swt.graphics.Image i)
            {
                this._styleRange = sr;
                this._image = i;
            }


            [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 126, 162, 121, 127, 25})]
            public virtual void paintObject(global::org.eclipse.swt.custom.PaintObjectEvent e)
            {
                // Every listener receives the paint event for each styled placeholder, so
                // comparing start offsets lets each listener draw only its own image.
                if (e.style.start == this._styleRange.start)
                {
                    // Aligns the image so its top sits at the glyph ascent above the line
                    // baseline, matching the metrics set in insertImage.
                    e.gc.drawImage(this._image, e.x, e.y + e.ascent - ((global::org.eclipse.swt.graphics.TextStyle)e.style).metrics.ascent);
                }
            }
        }
    }
}
