using System;
using com.daltedor.utils;
using com.daltedor.contentlibrary;

namespace com.daltedor.contentlibrary.fileSystem
{
    /// <summary>
    /// The interface for the offlinesync manager.
    /// </summary>
    /// <remarks></remarks>
    public interface IOfflineSyncManager
    {
        /// <summary>
        /// the method syncs the current library with the file system
        /// </summary>
        /// <param name="lib">the content library (document library)</param>
        /// <param name="mode">if we want to manually sync/automatically sync the library </param>
        /// <param name="forceImmediate">forces the sync to be immediate if in not immediate mode</param>
        /// <returns>returns an IQueued task (queued task indicates how many tasks the thread has to do)</returns>
        /// <remarks></remarks>
        IQueuedTask syncLibrary(ContentLibrary lib, OfflineSyncModes mode, bool forceImmediate);
        /// <summary>
        /// the method that syncs a specific task with the file system
        /// </summary>
        /// <param name="key">the task key</param>
        /// <param name="task">the task itself</param>
        /// <param name="mode">if we want to manually sync/automatically sync the library</param>
        /// <param name="forceImmediate">forces the sync to be immediate if in not immediate mode</param>
        /// <returns>Iqueued task (which indicates how many tasks the thread has to perform)</returns>
        /// <remarks></remarks>
        IQueuedTask syncTask(String key, ITask task, OfflineSyncModes mode, bool forceImmediate);

    }
}
