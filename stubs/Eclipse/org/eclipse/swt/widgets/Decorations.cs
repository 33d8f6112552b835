// Stand-in for org.eclipse.swt.widgets.Decorations (title text, icons, menu bar and default button of a window).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Decorations : Canvas
    {
        private string text = "";
        private Image image;
        private Image[] images = new Image[0];
        private Menu menuBar;
        private Button defaultButton, saveDefault;
        internal bool minimized;

        protected internal Decorations() { }

        public virtual string getText() { checkWidget(); return text; }
        public virtual void setText(string text)
        {
            checkWidget();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.text = text;
        }

        public virtual void setImage(Image image)
        {
            checkWidget();
            if (image != null && image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.image = image;
        }

        public virtual void setImages(Image[] images)
        {
            checkWidget();
            if (images == null) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            foreach (var i in images)
                if (i == null || i.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.images = (Image[])images.Clone();
        }

        public virtual Menu getMenuBar() { checkWidget(); return menuBar; }
        public virtual void setMenuBar(Menu menu)
        {
            checkWidget();
            if (menu != null && (menu.style & SWT.BAR) == 0) SWT.error(SWT.ERROR_MENU_NOT_BAR);
            menuBar = menu;
        }

        public virtual Button getDefaultButton()
        {
            checkWidget();
            return defaultButton != null && defaultButton.isDisposed() ? null : defaultButton;
        }

        public virtual void setDefaultButton(Button button)
        {
            checkWidget();
            if (button != null && button.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            defaultButton = saveDefault = button;
        }

        public virtual void setMinimized(bool minimized)
        {
            checkWidget();
            if (this.minimized == minimized) return;
            this.minimized = minimized;
            sendEvent(minimized ? SWT.Iconify : SWT.Deiconify);
        }

        internal override string getNameText() => text;

        protected internal override void releaseWidget()
        {
            if (menuBar != null && !menuBar.isDisposed()) menuBar.dispose();
            menuBar = null;
            base.releaseWidget();
        }
    }
}
