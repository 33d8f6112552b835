// Stand-in for org.eclipse.swt.graphics.Resource (base of SWT graphics resources).
namespace org.eclipse.swt.graphics
{
    /// <summary>
    /// Binds a resource to a device and tracks it there; dispose only sets a flag, unlike SWT,
    /// which also frees the resource and stops tracking it.
    /// </summary>
    public abstract class Resource : java.lang.Object
    {
        protected internal Device device;
        protected bool disposed;

        protected Resource() { }
        protected Resource(Device device)
        {
            this.device = device ?? Device.getDeviceOrDefault();
            if (this.device == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.device.track(this);
        }

        public virtual Device getDevice()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
            return device;
        }

        public virtual void dispose() { disposed = true; }
        public virtual bool isDisposed() => disposed;
    }
}
