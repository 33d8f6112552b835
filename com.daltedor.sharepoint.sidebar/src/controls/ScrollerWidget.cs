/*
 * Shows one child of an SWT canvas at a time and slides between children in a short animation.
 * ScrollerWidget offers the navigation calls and the listener list. Its ScrollLayout holds the
 * shared state (shown index, target index, direction, offset) and positions the children from it.
 * A request bumps a generation counter and schedules a ScrollTask on a java.util.Timer thread.
 * That task pushes a start, three offset steps and a finish onto the UI thread through
 * JUIUtil.syncExec, and each of these does nothing once a newer request has changed the
 * generation.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
  public class ScrollerWidget : Canvas
  {
    /// <summary>
    /// Direction codes for showControl; the layout only treats 1 specially, by mirroring x
    /// positions, so any other value behaves like 2.
    /// </summary>
    public const int RIGHT_TO_LEFT = 1;
    public const int LEFT_TO_RIGHT = 2;
    private ScrollerWidget.ScrollLayout _layout;
    private ArrayList _listeners;
    /// <summary>
    /// Total milliseconds of one transition; runTask sleeps a third of it after each of three
    /// steps.
    /// </summary>
    private int _animationInterval;

    public ScrollerWidget(Composite parent, int animationInterval)
      : base((Composite) parent, 0)
    {
      this._listeners = new ArrayList();
      this._animationInterval = animationInterval;
      this._layout = new ScrollerWidget.ScrollLayout(this);
      this.setLayout((Layout) this._layout);
      this.addDisposeListener((DisposeListener) new ScrollerWidget.DisposeHandler(this));
    }

    public ScrollerWidget(Composite parent)
      : this(parent, 150)
    {
    }

    public virtual void showControl(int i) => this.showControl(i, 2);

    /// <summary>
    /// Returns false without scrolling only when no transition is running and i is already shown;
    /// during a transition, asking for the current index still restarts a scroll towards it.
    /// </summary>
    public virtual bool showControl(int i, int direction)
    {
      if (!this._layout._inScrolling && this._layout.getShownControl() == i)
        return false;
      this._layout.showControl(i, direction);
      return true;
    }

    /// <summary>
    /// Matches ctrl by reference among the direct children and returns false if it is not one of
    /// them.
    /// </summary>
    public virtual bool showControl(Control ctrl, int direction)
    {
      for (int index = 0; index < this.getChildren().Length; ++index)
      {
        if (this.getChildren()[index] == ctrl)
          return this.showControl(index, direction);
      }
      return false;
    }

    public virtual void addListener(ScrollerWidgetListener l) => this._listeners.add(l);

    public virtual void removeListener(ScrollerWidgetListener l) => this._listeners.remove((object) l);

    /// <summary>
    /// Does nothing on the last child; otherwise scrolls forward with the default direction 2.
    /// </summary>
    public virtual void scrollToNext()
    {
      if (this._layout.getShownControl() + 1 < this.getChildren().Length)
        this.showControl(this._layout.getShownControl() + 1);
    }

    /// <summary>
    /// Uses direction 1, so the slide is mirrored compared with scrollToNext.
    /// </summary>
    public virtual void scrollToPrevious()
    {
      if (this._layout.getShownControl() > 0)
        this.showControl(this._layout.getShownControl() - 1, 1);
    }

    /// <summary>
    /// During a transition this is still the control being scrolled away; with no children the
    /// array access throws.
    /// </summary>
    public virtual Control getShownControl() => this.getChildren()[this._layout.getShownControl()];

    public virtual bool showControl(Control ctrl) => this.showControl(ctrl, 2);

    internal class DisposeHandler : java.lang.Object, DisposeListener
    {
      internal ScrollerWidget _owner;

      internal DisposeHandler(ScrollerWidget owner) => this._owner = owner;

      /// <summary>
      /// Cancelling the timer discards any scheduled scroll task for the disposed widget.
      /// </summary>
      public virtual void widgetDisposed(DisposeEvent e) => this._owner._layout.cancelScrol();
    }

    public class ScrollLayout : Layout
    {
      internal java.util.Timer _time;
      /// <summary>
      /// Set when a scroll is scheduled and cleared only by the FinishRunnable of the current
      /// generation; layout uses two-control positioning while it is true.
      /// </summary>
      internal bool _inScrolling;
      internal int _scrollingDir;
      internal int _shownIndex;
      internal int _nextShownIndex;
      /// <summary>
      /// Slide progress, from 0 up to about 1 in thirds.
      /// </summary>
      private float _offset;
      /// <summary>
      /// Each scroll request increments this; tasks compare it with the value they captured so that
      /// stale tasks skip their UI work.
      /// </summary>
      internal int _generation;
      internal ScrollerWidget _widget;

      public ScrollLayout(ScrollerWidget widget)
      {
        this._widget = widget;
        this._time = new java.util.Timer("ScrollLayout");
      }

      public virtual int getShownControl() => this._shownIndex;

      /// <summary>
      /// _shownIndex is untouched until a transition finishes, so a retargeted scroll starts from
      /// the last completed control rather than from the half-reached target.
      /// </summary>
      public virtual void showControl(int i, int direction)
      {
        if (this._inScrolling)
          this.cancelScrol();
        this._scrollingDir = direction;
        this._nextShownIndex = i;
        this.scrollContents();
      }

      internal void cancelScrol() => this.cancelTimer();

      [MethodImpl(MethodImplOptions.Synchronized)]
      private void scrollContents()
      {
        this.cancelTimer();
        // Must precede building the ScrollTask below, because the task copies the generation in
        // its constructor.
        ++this._generation;
        this._inScrolling = true;
        // A fresh Timer is needed because a cancelled java.util.Timer cannot schedule again.
        this._time = new java.util.Timer("ScrollLayout");
        this._time.schedule((TimerTask) new ScrollerWidget.ScrollLayout.ScrollTask(this), new Date());
      }

      public virtual void setOffset(float offset)
      {
        this._offset = (float) offset;
        this._widget.layout();
        JUIUtil.redraw((Control) this._widget, true);
      }

      public virtual float getOffset() => this._offset;

      private void cancelTimer()
      {
        if (this._time != null)
          this._time.cancel();
        this._time = (java.util.Timer) null;
      }

      /// <summary>
      /// While scrolling, the target sits one width beside the shown control and both shift by
      /// offset times width. For width 300 and offset 1/3 in direction 2, the target lands at
      /// 100-300 = -200 and the shown control at 100; direction 1 negates both, giving 200 and
      /// -100.
      /// </summary>
      protected internal override void layout(Composite composite, bool flushCache)
      {
        if (composite.getChildren().Length == 0)
          return;
        Control child = composite.getChildren()[this._shownIndex];
        if (this._inScrolling)
        {
          Control control = composite.getChildren()[this._nextShownIndex];
          int xi = ByteCodeHelper.f2i(this.getOffset() * this._widget.getBounds().width - this._widget.getBounds().width);
          if (this._scrollingDir == 1)
            xi *= -1;
          control.setBounds(xi, 0, this._widget.getBounds().width, this._widget.getBounds().height);
          int xi1 = ByteCodeHelper.f2i(this.getOffset() * this._widget.getBounds().width);
          if (this._scrollingDir == 1)
            xi1 *= -1;
          child.setBounds(xi1, 0, this._widget.getBounds().width, this._widget.getBounds().height);
        }
        else
        {
          // At rest only the shown child gets bounds, and every other child is hidden.
          child.setBounds(0, 0, this._widget.getBounds().width, this._widget.getBounds().height);
          for (int index = 0; index < composite.getChildren().Length; ++index)
            composite.getChildren()[index].setVisible(this._shownIndex == index);
        }
      }

      protected internal override Point computeSize(
        Composite composite,
        int wHint,
        int hHint,
        bool flushCache)
      {
        // Returns the hints unchanged, so the layout proposes no size of its own.
        return new Point(wHint, hHint);
      }

      internal class ScrollTask : LocalizableTimerTask
      {
        internal ScrollerWidget.ScrollLayout _layout;

        internal int _generation;

        internal ScrollTask(ScrollerWidget.ScrollLayout layout)
        {
          this._layout = layout;
          this._generation = layout._generation;
        }

        public override void runTask()
        {
          // Integer division: the default 150 gives 50 ms per step, and intervals below 3 give no
          // pause.
          int int32 = this._layout._widget._animationInterval / 3;
          // syncExec blocks the timer thread until each stage has run on the UI thread, so every
          // sleep comes after the visible update.
          JUIUtil.syncExec((Runnable) new ScrollerWidget.ScrollLayout.ScrollTask.StartRunnable(this));
          for (int index = 0; index < 3; ++index)
          {
            JUIUtil.syncExec((Runnable) new ScrollerWidget.ScrollLayout.ScrollTask.StepRunnable(this));
            try
            {
              Thread.sleep((long) int32);
            }
            catch (InterruptedException)
            {
            }
          }
          JUIUtil.syncExec((Runnable) new ScrollerWidget.ScrollLayout.ScrollTask.FinishRunnable(this));
        }

        internal class StartRunnable : java.lang.Object, Runnable
        {
          internal ScrollerWidget.ScrollLayout.ScrollTask _task;

          internal StartRunnable(ScrollerWidget.ScrollLayout.ScrollTask task) => this._task = task;

          public virtual void run()
          {
            if (this._task._generation != this._task._layout._generation)
              return;
            // Hides the target so it isn't seen before the first step positions it.
            this._task._layout._widget.getChildren()[this._task._layout._nextShownIndex].setVisible(false);
            this._task._layout.setOffset(0.0f);
            // Iterates a clone so a listener may add or remove listeners inside its callback.
            Iterator iterator = ((ArrayList) this._task._layout._widget._listeners.clone()).iterator();
            while (iterator.hasNext())
            {
              ScrollerWidgetListener scrollerWidgetListener = (ScrollerWidgetListener) iterator.next();
              scrollerWidgetListener.scrollingStarted(this._task._layout._widget.getChildren()[this._task._layout._nextShownIndex]);
            }
          }
        }

        internal class StepRunnable : java.lang.Object, Runnable
        {
          internal ScrollerWidget.ScrollLayout.ScrollTask _task;

          internal StepRunnable(ScrollerWidget.ScrollLayout.ScrollTask task) => this._task = task;

          public virtual void run()
          {
            if (this._task._generation != this._task._layout._generation)
              return;
            // Three steps of one third bring the offset to about 1, where the target fills the
            // widget and the old control sits a full width away.
            this._task._layout.setOffset(this._task._layout.getOffset() + 0.33333334f);
            if (this._task._layout._widget.getChildren()[this._task._layout._nextShownIndex].isVisible())
              return;
            this._task._layout._widget.getChildren()[this._task._layout._nextShownIndex].setVisible(true);
          }
        }

        internal class FinishRunnable : java.lang.Object, Runnable
        {
          internal ScrollerWidget.ScrollLayout.ScrollTask _task;

          internal FinishRunnable(ScrollerWidget.ScrollLayout.ScrollTask task) => this._task = task;

          public virtual void run()
          {
            if (this._task._generation != this._task._layout._generation)
              return;
            // Commits the target and resets the direction, after which layout takes the at-rest
            // branch.
            this._task._layout._shownIndex = this._task._layout._nextShownIndex;
            this._task._layout._inScrolling = false;
            this._task._layout._scrollingDir = 2;
            this._task._layout._widget.layout();
            Iterator iterator = ((ArrayList) this._task._layout._widget._listeners.clone()).iterator();
            while (iterator.hasNext())
            {
              ScrollerWidgetListener scrollerWidgetListener = (ScrollerWidgetListener) iterator.next();
              scrollerWidgetListener.scrollingFinished(this._task._layout._widget.getChildren()[this._task._layout._shownIndex]);
            }
          }
        }
      }
    }
  }
}
