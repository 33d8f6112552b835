/*
 * Callbacks fired when a widget slide starts and finishes, each given the target control, with an
 * Adapter of empty methods to override selectively.
 */
using java.lang;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
  public interface ScrollerWidgetListener
  {
    void scrollingStarted(Control c);

    void scrollingFinished(Control c);

    public abstract class Adapter : Object, ScrollerWidgetListener
    {
      public Adapter()
      {
      }

      public virtual void scrollingStarted(Control comp)
      {
      }

      public virtual void scrollingFinished(Control comp)
      {
      }
    }
  }
}
