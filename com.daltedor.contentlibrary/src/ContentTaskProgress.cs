/*
 * Provides a progress monitor that ignores every report and never reports cancellation, plus an
 * extension that turns a set cancellation flag into a JobCanceledException.
 */
namespace com.daltedor.contentlibrary {
public class NullContentTaskProgress : ContentTaskProgress {
    public void beginTask(long work) { }
    public void done() { }
    public bool isCanceled() {
        return false;
    }
    public void setCanceled(bool isCanceled) { }
    public void worked(int work) { }
}

public static class ContentTaskProgressExt {
    /// <summary>
    /// A null monitor counts as not canceled, so callers can pass null.
    /// </summary>
    public static void testCanceled(this ContentTaskProgress mon) {
        if(mon != null && mon.isCanceled())
            throw new JobCanceledException();
    }
}
}
