/*
 * Hidden abstract base over the Eclipse Job that passes the name to the base constructor; its run
 * throws AbstractMethodError, so every concrete subclass must override run.
 */
namespace __WorkaroundBaseClass__.com.daltedor.common
{
    using global::org.eclipse.core.runtime;
    using global::org.eclipse.core.runtime.jobs;
    using global::System.ComponentModel;

    [global::IKVM.Attributes.HideFromJava]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class Job : org.eclipse.core.runtime.jobs.Job
    {
        /// <summary>
        /// Internal, so only classes in this assembly can derive from it.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        internal Job(string name)
            : base(name)
        {
        }
        
        [global::IKVM.Attributes.HideFromJava]
        public override IStatus run(IProgressMonitor monitor)
        {
            throw new global::java.lang.AbstractMethodError();
        }
    }
}
