/*
 * Progress monitor: start with total work, report increments, read or set cancellation.
 */
namespace com.daltedor.contentlibrary {

public interface ContentTaskProgress {
    void beginTask(long work);

    void done();

    bool isCanceled();

    void setCanceled(bool isCanceled);

    void worked(int work);
}
}
