/*
 * Shows a progress panel in a sidebar while jobs run, driven by a reference count. Each
 * showProgressUI adds a reference and schedules ShowProgressRunnable on the UI thread after
 * ProgressUIDelay milliseconds, and each hideProgressUI drops one. When the count falls back to
 * zero, _showCount is bumped, so a runnable still pending from before that point gives up, and the
 * panel is hidden and its inner viewer disposed. The runnable builds a DetailedProgressViewer
 * whose content provider filters jobs through the optional JobValidator and whose comparator uses
 * the jobs' own ordering, and the colors from the "Progress" CSS entry are pushed onto every child
 * control.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util;
using java.util.logging;
using org.eclipse.core.runtime.jobs;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.@internal.progress;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
    public partial class SidebarProgressUIHost : DisposableBase, JobProgressUI, Disposable, org.eclipse.ui.services.IDisposable
    {
        private static java.util.logging.Logger Log =
            java.util.logging.Logger.getLogger(typeof(SidebarProgressUIHost).FullName);

        /// <summary>
        /// Milliseconds to wait before the panel appears, so a show that is matched by a hide
        /// within this time never builds it.
        /// </summary>
        private const int ProgressUIDelay = 3000;

        /// <summary>
        /// Null while no panel is built; created together with _progressInnerPanel in
        /// createInnerPanel and cleared together in disposeInnerPanel.
        /// </summary>
        private DetailedProgressViewer _viewer;
        private Composite _progressInnerPanel;
        private readonly JobProgressUI.ProgressUIProvider _progressPanelProvider;
        private readonly JobProgressUI.JobValidator _jobValidator;

        /// <summary>
        /// Number of showProgressUI calls not yet matched by hideProgressUI, guarded by locking
        /// this.
        /// </summary>
        private int m_nRefCntProgressPanel = 0;
        /// <summary>
        /// Set when building the viewer throws; from then on showProgressUI schedules nothing and
        /// hideProgressUI leaves the panel alone.
        /// </summary>
        private bool _disableProgressPanel;
        /// <summary>
        /// Bumped each time the reference count drops to zero; a ShowProgressRunnable compares it
        /// with the value captured when it was scheduled to learn whether its show was already
        /// matched by a hide.
        /// </summary>
        internal int _showCount;

        /// <summary>
        /// Pixels added to three text-line heights when sizing the panel.
        /// </summary>
        private static int HeightMargin = 21;

        public SidebarProgressUIHost(JobProgressUI.ProgressUIProvider progressPanelProvider, JobProgressUI.JobValidator jobValidator)
        {
            _progressPanelProvider = progressPanelProvider;
            _jobValidator = jobValidator;
        }

        public virtual void hideProgressUI()
        {
            if (isDisposed())
                return;
            // The panel is hidden only when no references remain, e.g. two overlapping jobs show
            // twice and only the second hide hides it.
            int calledCount = release();
            TightContainer panel = _progressPanelProvider.getProgressPanel();
            if (!(_disableProgressPanel || calledCount > 0 || JUIUtil.isDisposedOrNull(panel)))
            {
                SidebarPanelsUtils.hidePanel(panel);
                disposeInnerPanel();
            }
        }

        public virtual void showProgressUI()
        {
            // The reference is added at once, but the panel is built later; example: show captures
            // count 0, a hide one second later raises it to 1, so the runnable firing at three
            // seconds sees 1 != 0 and does nothing.
            addRef();
            if (!_disableProgressPanel)
            {
                int oldCntShow = getShowCount();
                JUIUtil.asyncExec(ProgressUIDelay, new ShowProgressRunnable(this, oldCntShow));
            }
        }

        /// <summary>
        /// An extra release logs a SEVERE entry with a new Throwable to record the caller's stack,
        /// clamps the count to zero and returns zero, so hideProgressUI still goes on to hide the
        /// panel.
        /// </summary>
        private int release()
        {
            lock (this)
            {
                if (m_nRefCntProgressPanel <= 0)
                {
                    Log.log(Level.SEVERE,
                            "Too many progressUI releases. m_nRefCntProgressPanel " + m_nRefCntProgressPanel,
                            new java.lang.Throwable());
                    m_nRefCntProgressPanel = 0;
                    return 0;

                }
                m_nRefCntProgressPanel--;
                if (m_nRefCntProgressPanel == 0)
                {
                    _showCount++;
                }
                return m_nRefCntProgressPanel;
            }
        }

        /// <summary>
        /// Disposes the viewer's content and label providers before dropping the viewer, then
        /// disposes the inner composite; parts that are already null are skipped.
        /// </summary>
        private void disposeInnerPanel()
        {
            if (_viewer != null)
            {
                if (_viewer.getContentProvider() != null)
                    _viewer.getContentProvider().dispose();
                if (_viewer.getLabelProvider() != null)
                    _viewer.getLabelProvider().dispose();
                _viewer = null;
            }
            JUIUtil.safeDispose(_progressInnerPanel);
            _progressInnerPanel = null;
        }

        protected internal override void disposeInternal()
        {
            disposeInnerPanel();
            // Clears the reference count along with the inner panel.
            m_nRefCntProgressPanel = 0;
        }

        private int getShowCount()
        {
            lock (this)
            {
                return _showCount;
            }
        }

        private void addRef()
        {
            lock (this)
            {
                m_nRefCntProgressPanel++;
            }
        }

        /// <summary>
        /// Fills the holder with a single-column grid composite without margins that grabs all free
        /// space, then puts the viewer in it.
        /// </summary>
        private void createInnerPanel(Composite panelHolder)
        {
            _progressInnerPanel = ExtensionsHelper.getSWTControlProvider().getComposite(panelHolder, 16779264);
            GridLayout layout = new GridLayout(1, false);
            layout.marginHeight = 0;
            layout.marginWidth = 0;
            _progressInnerPanel.setLayout(layout);
            _progressInnerPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            createProgressBarViewer(_progressInnerPanel);
        }

        /// <summary>
        /// Any exception while building or styling the viewer is logged and disables the panel for
        /// the rest of this host's life; ShowProgressRunnable checks _disableProgressPanel right
        /// after this returns.
        /// </summary>
        private void createProgressBarViewer(Composite progressParent)
        {
            try
            {
                _viewer = new DetailedProgressViewer(progressParent, SWT.V_SCROLL);
                _viewer.setComparator(new JobComparator(this));
                _viewer.setContentProvider(new FilteredContentProvider(this, _viewer, true, false));
                _viewer.setLabelProvider(new ProgressLabelProvider());
                _viewer.setInput(this);
                GridData gridData = new GridData(GridData.FILL_BOTH | GridData.GRAB_HORIZONTAL);
                _viewer.getControl().setLayoutData(gridData);
                _viewer.getControl().setVisible(true);
                var ctl = _viewer.getControl();
                // Colors come from the Progress CSS entry, falling back to the control's current
                // background and foreground.
                CSSColorManager colorManager = new CSSColorManager("Progress");
                Color bg = colorManager.getColor("background-color", ctl.getBackground());
                Color fg = colorManager.getColor("color", ctl.getForeground());
                chColor(ctl, bg, fg, progressParent);
            }
            catch (System.Exception e)
            {
                SidebarProgressUIHost.Log.log(Level.SEVERE, "Error creating ProgressBar panel", e);
                _disableProgressPanel = true;
                return;
            }
        }

        /// <summary>
        /// Applies the colors to ctl and, recursively, to all its descendants; each descendant, but
        /// not ctl itself, also gets listeners that restore the colors whenever it is painted,
        /// moved or resized.
        /// </summary>
        private void chColor(Control ctl, Color bg, Color fg, Composite progressParent)
        {
            ctl.setBackground(bg);
            ctl.setForeground(fg);
            // For a progress info item the background is also stored in the JFace color registry
            // under the progress dark-color key, and setColor receives 0 in dark mode and 1
            // otherwise.
            if (ctl is ProgressInfoItem)
            {
                JFaceResources.getColorRegistry()
                    .put("org.eclipse.ui.internal.progress.PROGRESS_DARK_COLOR", bg.getRGB());
                ((ProgressInfoItem)ctl).setColor(JUIUtil.IsDarkMode() ? 0 : 1);
            }

            if (ctl is Composite)
            {
                var children = ((Composite)ctl).getChildren();
                foreach (Control child in children)
                {
                    chColor(child, bg, fg, progressParent);
                    child.addControlListener(new ColorControlListener(this, bg, fg, progressParent));
                    child.addPaintListener(new ColorPaintListener(this, bg, fg));
                }
            }
        }

        /// <summary>
        /// Sets the fixed colors again on the painted control at every paint event.
        /// </summary>
        private class ColorPaintListener : java.lang.Object, PaintListener
        {
            private Color _fg;
            private Color _bg;
            private readonly SidebarProgressUIHost _host;

            public ColorPaintListener(SidebarProgressUIHost spuih, Color bg, Color fg)
            {
                _host = spuih;
                _bg = bg;
                _fg = fg;
            }

            public virtual void paintControl(PaintEvent e)
            {
                if (e.widget is Control)
                {
                    ((Control) e.widget).setBackground(_bg);
                    ((Control) e.widget).setForeground(_fg);
                }
            }
        }

        internal partial class FilteredContentProvider : ProgressViewerContentProvider
        {
            internal SidebarProgressUIHost _host;

            internal FilteredContentProvider(SidebarProgressUIHost host, DetailedProgressViewer viewer, bool debug, bool showFinished)
                : base(viewer, debug, showFinished)
            {
                _host = host;
            }

            /// <summary>
            /// Keeps the elements' order; with no validator every element passes, otherwise only
            /// those validateJob accepts.
            /// </summary>
            private object[] filterElements(object[] elements)
            {
                ArrayList ret = new ArrayList(elements.Length);
                for (int i = 0; i < elements.Length; i++)
                {
                    if (_host._jobValidator == null || _host._jobValidator.validateJob(elements[i]))
                        ret.add(elements[i]);
                }
                return ret.toArray();
            }

            /// <summary>
            /// add, refresh and getElements all filter, so rejected jobs stay out of the viewer
            /// whether they are present when it is built or arrive later.
            /// </summary>
            public override void add(object[] elements)
            {
                base.add(filterElements(elements));
            }

            public override void refresh(object[] elements)
            {
                base.refresh(filterElements(elements));
            }

            public override object[] getElements(object inputElement)
            {
                return filterElements((object[]) base.getElements(inputElement));
            }
        }

        internal class ShowProgressRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly SidebarProgressUIHost _host;
            private readonly int _showCountAtStart;

            internal ShowProgressRunnable(SidebarProgressUIHost spuih, int i)
            {
                _host = spuih;
                _showCountAtStart = i;
            }

            public virtual void run()
            {
                // Gives up if a hide has brought the count to zero since scheduling, or if an
                // inner panel still exists from an earlier show.
                if (_host.getShowCount() != _showCountAtStart ||
                    JUIUtil.notDisposed(_host._progressInnerPanel))
                    return;

                TightContainer progressPanel = _host._progressPanelProvider.getProgressPanel();
                if (!progressPanel.isDisposed())
                {
                    ((GridData) progressPanel.getLayoutData()).heightHint =
                        3 * JUIUtil.getTextHeight(progressPanel) + HeightMargin;
                    _host.createInnerPanel(progressPanel);
                    // createProgressBarViewer sets this flag on failure; the partly built inner
                    // panel is then torn down and the panel is not shown.
                    if (_host._disableProgressPanel)
                    {
                        _host.disposeInnerPanel();
                        return;
                    }
                    SidebarPanelsUtils.showPanel(progressPanel);
                }
            }
        }

        /// <summary>
        /// Sets the colors again on a moved or resized control and then redraws the progress
        /// parent.
        /// </summary>
        internal class ColorControlListener : java.lang.Object, ControlListener
        {
            private readonly SidebarProgressUIHost _host;
            private readonly Color _bg;
            private readonly Color _fg;
            private readonly Composite _progressParent;

            internal ColorControlListener(SidebarProgressUIHost spuih, Color bg, Color fg, Composite progressParent)
            {
                _host = spuih;
                _bg = bg;
                _fg = fg;
                _progressParent = progressParent;
            }

            public virtual void controlMoved(ControlEvent e)
            {
                if (e.widget is Control)
                {
                    var ctl = (Control)e.widget;
                    ctl.setBackground(_bg);
                    ctl.setForeground(_fg);
                }
                JUIUtil.redraw(_progressParent, true);
            }

            public virtual void controlResized(ControlEvent e)
            {
                if (e.widget is Control)
                {
                    var ctl = (Control)e.widget;
                    ctl.setBackground(_bg);
                    ctl.setForeground(_fg);
                }
                JUIUtil.redraw(_progressParent, true);
            }
        }

        internal class JobComparator : ViewerComparator
        {
            private readonly SidebarProgressUIHost _host;

            internal JobComparator(SidebarProgressUIHost spuih)
            {
                _host = spuih;
            }

            /// <summary>
            /// Expects every element to be a java.lang.Comparable; the order is the first element's
            /// compareTo against the second.
            /// </summary>
            public override int compare(Viewer testViewer, object e1, object e2)
            {
                return ((java.lang.Comparable)e1).compareTo(e2);
            }
        }
    }
}
