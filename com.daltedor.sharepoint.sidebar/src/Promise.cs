/*
 * Wraps an action with a success callback and a failure callback, and runs them along one of three
 * paths chosen by PromiseType. The public run wraps the promise in a SyncRunner, AsyncRunner or
 * JobRunner, then hands it to JUIUtil.syncExec or JUIUtil.asyncExec, or schedules it as a job.
 * Each runner only calls the private run, which runs the action and then resolve, and on any
 * exception logs it and passes it to reject.
 */
using System;
using java.util.logging;
using com.daltedor.common;
using org.eclipse.core.runtime.jobs;

namespace com.daltedor.sharepoint.sidebar
{
public class Promise : java.lang.Object
{
  private static Logger Log;
  private java.lang.Runnable _action;
  private java.lang.Runnable _resolve;
  private Promise.RunnableWithParam _reject;
  
  public Promise(java.lang.Runnable action, java.lang.Runnable resolve, Promise.RunnableWithParam reject)
  {
    this._action = action;
    this._resolve = resolve;
    this._reject = reject;
  }
  
  public virtual void run(Promise.PromiseType promiseType)
  {
    // A value matching no case falls through, so nothing is run or scheduled.
    switch (promiseType)
    {
      case Promise.PromiseType.Sync:
        JUIUtil.syncExec(new Promise.SyncRunner(this));
        break;
      case Promise.PromiseType.Async:
        JUIUtil.asyncExec(new Promise.AsyncRunner(this));
        break;
      case Promise.PromiseType.NewJob:
        new Promise.JobRunner(this).schedule();
        break;
    }
  }
  
  private void run()
  {
    try {
        Log.fine(JTextUtil.format("Running action of type {0}", new object[]{java.lang.Object.instancehelper_getClass((object)this._action).getName()}));
        this._action.run();
        // Resolve runs only after the action returns normally; an exception thrown by resolve
        // itself also ends up in reject.
        this._resolve.run();
    } catch (System.Exception exception) {
        Log.log(Level.SEVERE, (object) this._action == null ? "Got a null action." : JTextUtil.format("Failed to run action of type {0}", new object[]{java.lang.Object.instancehelper_getClass((object)this._action).getName()}), exception);
        // The exception is stored before reject runs so that its run can read it through getParam.
        this._reject.setParam(exception);
        this._reject.run();
    }
  }

  public enum PromiseType
  {
    Sync = 0,
    Async = 1,
    /// <summary>
    /// ASYNC equals Async, so either name selects the asyncExec path.
    /// </summary>
    ASYNC = Async,
    NewJob = 2,
  }
  
  public abstract class RunnableWithParam : java.lang.Object, java.lang.Runnable
  {
    /// <summary>
    /// Holds whatever setParam last stored, and is null until then.
    /// </summary>
    private object _param;

    public abstract void run();
    
    public virtual void setParam(object param)
    {
      this._param = param;
    }

    public virtual object getParam()
    {
      return this._param;
    }
  }

  static Promise()
  {
    Log = Logger.getLogger(typeof(Promise).FullName);
  }

  internal class AsyncRunner : java.lang.Object, java.lang.Runnable
  {
    internal Promise _promise;
    
    internal AsyncRunner(Promise p)
    {
      this._promise = p;
    }
    
    public virtual void run()
    {
      this._promise.run();
    }
  }

  internal class JobRunner : SecondJob
  {
    internal Promise _promise;
    
    internal JobRunner(Promise p)
    {
      this._promise = p;
    }
    
    protected internal override void run()
    {
      this._promise.run();
    }
  }

  // Run the action and any failure handlers in the UI thread.
  internal class SyncRunner : java.lang.Object, java.lang.Runnable
  {
    internal Promise _promise;
    
    internal SyncRunner(Promise p)
    {
      this._promise = p;
    }
    
    public virtual void run()
    {
      this._promise.run();
    }
  }
}

}
