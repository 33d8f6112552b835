/*
 * Shows a status line with item counts, an animated loader and a clickable next-page link in a row
 * at the bottom of a container. Callers report counts through one of the public setPageInfo
 * overloads. These pick a message by count and filter flag, write both labels and end any running
 * loader. setRunning trades the link's enabled state against the loader's visibility. Clicks on
 * the link reach caller listeners as selection events through NextPageListener. setFiltered must
 * be called before setPageInfo to change the wording, since the flag is read only when the text is
 * built.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
    using com.daltedor.common;
    using com.daltedor.common.controls;
    using java.lang;
    using org.eclipse.swt;
    using org.eclipse.swt.events;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.widgets;

    public class PagingControl : TightContainer
    {
        private bool _filtered;

        private Label nextPageLabel;
        
        private Label statusLabel;
        
        private AnimatedLabel ajaxLoader;

        public PagingControl(Composite parent, int style) :
            base(parent, style, 3, false, 4, 4)
        {
            // Children are created in grid order (status, loader, link), and only the status label
            // grabs horizontal space, so it takes the spare width while the other two keep their
            // preferred size to its right.
            statusLabel = new Label(this, SWT.NONE);
            GridData gridData = new GridData(SWT.FILL, SWT.BOTTOM, true, false);
            statusLabel.setLayoutData(gridData);
            createAjaxLoader();
            createNextPageLabel();
        }
        
        public virtual void setPageInfo(int count)
        {
            // Exactly one item gets the singular wording; every other count, including zero, goes
            // through the formatted plural, so 5 gives the ShowingX text with 5 inserted.
            if (count == 1)
            {
                setPageInfo(this._filtered ? Messages.PagingControl_ShowingOneFiltered : Messages.PagingControl_ShowingOne, Messages.PagingControl_ShowMore);
            }
            else
            {
                setPageInfo(JTextUtil.format(this._filtered ? Messages.PagingControl_ShowingXFiltered : Messages.PagingControl_ShowingX, new object[] { Integer.valueOf(count) }), Messages.PagingControl_ShowMore);
            }
        }
        
        public virtual void setPageInfo(int from, int to, int total)
        {
            // A range such as 1, 20, 57 fills the three placeholders in that order and switches
            // the link text to the next-page wording.
            setPageInfo(JTextUtil.format(this._filtered ? Messages.PagingControl_ShowingXofYFiltered : Messages.PagingControl_ShowingXofY, new object[] { Integer.valueOf(from), Integer.valueOf(to), Integer.valueOf(total) }), Messages.PagingControl_ShowNextPage);
        }
        
        public virtual void setFiltered(bool filtered)
        {
            this._filtered = filtered;
        }
        
        public virtual void addSelectionListener(SelectionListener selectionListener)
        {
            // Each call adds another mouse-up listener, so registering the same listener twice
            // delivers each click twice.
            this.nextPageLabel.addListener(SWT.MouseUp, new NextPageListener(this, selectionListener));
        }
 
        private void setPageInfo(string status, string nextPageText)
        {
            this.statusLabel.setText(status);
            this.nextPageLabel.setText(nextPageText);
            // Ending the running state here re-enables the link and hides the loader once new page
            // data has been shown.
            this.setRunning(false);
            this.layout(true);
        }

        private void createNextPageLabel()
        {
            this.nextPageLabel = new Label(this, SWT.NONE);
            GridData gridData = new GridData(SWT.FILL, SWT.BOTTOM, false, false);
            gridData.horizontalIndent = 6;
            this.nextPageLabel.setLayoutData(gridData);
            this.nextPageLabel.setCursor(Constants.HAND_CURSOR);
            this.nextPageLabel.setForeground(JUIUtil.getLinkColor());
            JUIUtil.setCssClassName(this.nextPageLabel, "Link");
        }

        private void createAjaxLoader()
        {
            this.ajaxLoader = AnimatedLabel.forAjax(this);
            GridData gridData = new GridData(SWT.FILL, SWT.BOTTOM, false, false);
            this.ajaxLoader.setLayoutData(gridData);
            // Starts hidden and excluded from layout so it takes no space until setRunning(true)
            // is called.
            JUIUtil.setVisibleAndExclude(ajaxLoader, false);
        }

        public virtual void setRunning(bool running)
        {
            if (running)
            {
                // A visible loader means loading is already running, so a repeated call neither
                // restarts the animation nor lays out again.
                if (this.ajaxLoader.isVisible())
                {
                    return;
                }
                this.nextPageLabel.setEnabled(false);
                JUIUtil.setVisibleAndExclude(this.ajaxLoader, true);
                this.layout(true, true);
                this.ajaxLoader.start();
            }
            else
            {
                // The disposed check lets this be called while the control is being torn down
                // without touching the loader.
                if (this.ajaxLoader.isDisposed() || !this.ajaxLoader.isVisible())
                {
                    return;
                }
                this.nextPageLabel.setEnabled(true);
                this.ajaxLoader.stop(false);
                JUIUtil.setVisibleAndExclude(this.ajaxLoader, false);
                this.layout(true, true);
            }
        }

        public virtual void showNextPage(bool visible)
        {
            // Lays out again only when the helper returns true for the requested visibility.
            if (JUIUtil.setVisibleAndExclude(nextPageLabel, visible))
            {
                this.layout(true, true);
            }
        }
        
        internal class NextPageListener : java.lang.Object, Listener
        {
            public virtual void handleEvent(Event @event)
            {
                // Wraps the raw mouse event so callers receive the click through widgetSelected.
                this.selectionListener.widgetSelected(new SelectionEvent(@event));
            }

            internal PagingControl pagingControl;

            private SelectionListener selectionListener;

            internal NextPageListener(PagingControl pagingControl, SelectionListener selectionListener)
            {
                this.pagingControl = pagingControl;
                this.selectionListener = selectionListener;
            }
        }
    }
}
