using java.util.logging;
using org.eclipse.core.runtime;
using Level = java.util.logging.Level;

namespace com.daltedor.common
{
    /// <summary>
    /// A step of work run by an owner job. start asks onStart, then runs run() (on the caller's thread in Sync mode,
    /// otherwise as a scheduled job). After each step the next one is asked for, first from the event handler chain,
    /// then from onGetNextOperation; it runs in the same job with this step as its previous operation and inherits
    /// the handlers. Errors and cancels go first to the handlers; when none claims them, to onError/onCancel.
    /// onFinally and the handlers' onEnd close every step.
    /// </summary>
    public abstract class OperationBase : java.lang.Object
    {
        public enum ExecuteMode
        {
            Async,
            Sync,
            Background,
            FORCE
        }

        protected static readonly Logger Log = Logger.getLogger("com.daltedor.common.OperationBase");

        private string _name;
        private readonly OperationJob _ownerJob;
        private IProgressMonitor _monitor;
        private OperationBase _prevOperation;
        private OperationBase _nextOperation;
        private OperationEventHandler _handler;
        private bool _success;
        private bool _canceled;
        private bool _errorOccurred;
        private volatile bool _finished;
        private bool _systemJob;

        protected OperationBase(string name)
        {
            _name = name != null ? name : "";
            _ownerJob = new OperationJob(this, _name);
        }

        /// <summary>Only makes sure the class is initialized (IKVM emits the call from subclasses' initializers).</summary>
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        public static void ClassInit() { }

        protected internal abstract void run();

        protected internal virtual bool onStart()
        {
            return true;
        }

        protected internal virtual void onError(System.Exception e)
        {
            Log.log(Level.SEVERE, "Operation failed: " + _name, e);
        }

        protected internal virtual void onCancel(OperationCanceledException e)
        {
        }

        protected internal virtual void onFinally()
        {
        }

        /// <summary>Called on every step once the whole chain it belongs to has run.</summary>
        protected internal virtual void onChainFinally()
        {
        }

        protected internal virtual OperationBase onGetNextOperation()
        {
            return null;
        }

        public virtual string getName()
        {
            return _name;
        }

        /// <summary>Renames the step (and its job, whose name the progress UI shows).</summary>
        public virtual void setName(string name)
        {
            _name = name != null ? name : "";
            _ownerJob.setName(_name);
        }

        public virtual IProgressMonitor getMonitor()
        {
            return _monitor;
        }

        public virtual org.eclipse.core.runtime.jobs.Job getOwnerJob()
        {
            return _ownerJob;
        }

        public virtual OperationBase getPrevOperation()
        {
            return _prevOperation;
        }

        /// <summary>The step chosen to follow this one (set once this one has run).</summary>
        public virtual OperationBase getNextOperation()
        {
            return _nextOperation;
        }

        /// <summary>False when the step failed, was canceled or had an error marked by setErrorOccurred.</summary>
        public virtual bool isSuccess()
        {
            return _success && !_errorOccurred;
        }

        /// <summary>True when the step failed or had an error marked by setErrorOccurred (a cancel is no error).</summary>
        public virtual bool hasErrorOccurred()
        {
            return _errorOccurred;
        }

        /// <summary>Marks the step as failed although it ran to its end (e.g. an item failed and the user went on).</summary>
        protected internal virtual void setErrorOccurred()
        {
            _errorOccurred = true;
        }

        /// <summary>Lets the step report progress and cancels through another monitor (e.g. one shared by a batch).</summary>
        protected internal virtual void setMonitor(IProgressMonitor monitor)
        {
            _monitor = monitor;
        }

        /// <summary>Runs the step's job as a system job (no progress shown) whatever mode it is started in.</summary>
        protected internal virtual void setSystemJob(bool system)
        {
            _systemJob = system;
        }

        /// <summary>Cancels the step: its monitor is marked canceled and its job is canceled.</summary>
        public virtual void cancel()
        {
            if (_monitor != null)
            {
                _monitor.setCanceled(true);
            }
            _ownerJob.cancel();
        }

        public virtual bool isCanceled()
        {
            return _canceled;
        }

        /// <summary>True once the whole chain this step belongs to has run (whatever its outcome).</summary>
        public virtual bool isFinished()
        {
            return _finished;
        }

        /// <summary>Puts the handler in front of the handler chain.</summary>
        public virtual void setOperationHandler(OperationEventHandler handler)
        {
            if (handler == null || handler == _handler)
            {
                return;
            }
            if (handler.getNext() == null)
            {
                handler.setNext(_handler);
            }
            _handler = handler;
        }

        public virtual void removeOperationHandler(OperationEventHandler handler)
        {
            if (_handler == null || handler == null)
            {
                return;
            }
            if (_handler == handler)
            {
                _handler = handler.getNext();
                return;
            }
            for (OperationEventHandler h = _handler; h.getNext() != null; h = h.getNext())
            {
                if (h.getNext() == handler)
                {
                    h.setNext(handler.getNext());
                    return;
                }
            }
        }

        public virtual bool start()
        {
            return start(ExecuteMode.Async);
        }

        /// <summary>
        /// Starts the operation: false when onStart refuses it. Sync runs the whole chain before returning;
        /// Background schedules a system job; Async and FORCE a user job.
        /// </summary>
        public virtual bool start(ExecuteMode mode)
        {
            if (!runOnStart(this))
            {
                return false;
            }
            if (mode == ExecuteMode.Sync)
            {
                _ownerJob.run(new NullProgressMonitor());
                return true;
            }
            _ownerJob.setSystem(_systemJob || mode == ExecuteMode.Background);
            _ownerJob.schedule();
            return true;
        }

        /// <summary>Tells the handlers the operation starts, then asks its onStart.</summary>
        public static bool runOnStart(OperationBase op)
        {
            if (op._handler != null)
            {
                op._handler.onStart(op);
            }
            return op.onStart();
        }

        public static OperationBase invokeOnGetNextOperation(OperationBase op)
        {
            return op.onGetNextOperation();
        }

        /// <summary>Throws OperationCanceledException when the monitor was canceled.</summary>
        public static void testCanceled(IProgressMonitor monitor)
        {
            if (monitor != null && monitor.isCanceled())
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>Throws OperationCanceledException when this step's monitor was canceled.</summary>
        public void testCanceled()
        {
            testCanceled(_monitor);
        }

        /// <summary>Runs this step and then the steps that follow it, on the current thread.</summary>
        internal void runChain(IProgressMonitor monitor)
        {
            java.util.ArrayList chain = new java.util.ArrayList();
            OperationBase op = this;
            while (op != null)
            {
                chain.add(op);
                op._monitor = monitor;
                op.runStep();
                OperationBase next = null;
                // Asked after failures and cancels too: steps choose their follow-up (e.g. a refresh) from
                // isSuccess, isCanceled and hasErrorOccurred.
                try
                {
                    if (op._handler != null)
                    {
                        next = op._handler.onGetNextOperation(op);
                    }
                    if (next == null)
                    {
                        next = op.onGetNextOperation();
                    }
                }
                catch (System.Exception e)
                {
                    Log.log(Level.SEVERE, "Cannot get the next operation of " + op._name, e);
                }
                if (next != null)
                {
                    next._prevOperation = op;
                    next.inheritHandlers(op._handler);
                }
                op._nextOperation = next;
                if (op._handler != null)
                {
                    op._handler.onEnd(op);
                }
                if (next != null && !startFollowing(next))
                {
                    next = null;
                }
                op = next;
            }
            for (int i = 0; i < chain.size(); i++)
            {
                OperationBase done = (OperationBase)chain.get(i);
                try
                {
                    done.onChainFinally();
                }
                catch (System.Exception e)
                {
                    Log.log(Level.SEVERE, "Chain cleanup failed: " + done._name, e);
                }
            }
            for (int i = 0; i < chain.size(); i++)
            {
                ((OperationBase)chain.get(i))._finished = true;
            }
        }

        /// <summary>Starts a follow-up step in the chain's job; a start that throws fails the step as a run that
        /// throws does (its error handling runs) and ends the chain.</summary>
        private static bool startFollowing(OperationBase next)
        {
            try
            {
                return runOnStart(next);
            }
            catch (System.Exception e)
            {
                next._errorOccurred = true;
                try
                {
                    if (next._handler == null || !next._handler.onError(next, e))
                    {
                        next.onError(e);
                    }
                }
                catch (System.Exception e2)
                {
                    Log.log(Level.SEVERE, "Error handling failed: " + next._name, e2);
                }
                return false;
            }
        }

        private void runStep()
        {
            try
            {
                testCanceled(_monitor);
                run();
                _success = true;
            }
            catch (OperationCanceledException e)
            {
                _canceled = true;
                try
                {
                    if (_handler == null || !_handler.onCancel(this, e))
                    {
                        onCancel(e);
                    }
                }
                catch (System.Exception e2)
                {
                    Log.log(Level.SEVERE, "Cancel handling failed: " + _name, e2);
                }
            }
            catch (System.Exception e)
            {
                _errorOccurred = true;
                try
                {
                    if (_handler == null || !_handler.onError(this, e))
                    {
                        onError(e);
                    }
                }
                catch (System.Exception e2)
                {
                    Log.log(Level.SEVERE, "Error handling failed: " + _name, e2);
                }
            }
            finally
            {
                try
                {
                    onFinally();
                }
                catch (System.Exception e)
                {
                    Log.log(Level.SEVERE, "Operation cleanup failed: " + _name, e);
                }
            }
        }

        private void inheritHandlers(OperationEventHandler chain)
        {
            if (chain == null)
            {
                return;
            }
            if (_handler == null)
            {
                _handler = chain;
                return;
            }
            OperationEventHandler last = _handler;
            while (last.getNext() != null)
            {
                if (last == chain)
                {
                    return;
                }
                last = last.getNext();
            }
            if (last != chain)
            {
                last.setNext(chain);
            }
        }

        private sealed class OperationJob : org.eclipse.core.runtime.jobs.Job
        {
            private readonly OperationBase _operation;

            internal OperationJob(OperationBase operation, string name) : base(name)
            {
                _operation = operation;
            }

            public override IStatus run(IProgressMonitor monitor)
            {
                _operation.runChain(monitor != null ? monitor : new NullProgressMonitor());
                return Status.OK_STATUS;
            }
        }
    }
}
