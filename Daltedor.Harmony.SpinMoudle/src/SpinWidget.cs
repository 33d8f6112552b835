/*
 * Adapts a module and its widget host to the IWidget contract, taking the window handle from the
 * host and the title from the module's short name. The SpinControl is created lazily on first
 * Control access and is the only resource disposal releases.
 */
using System;
using Daltedor.Utils;
using Daltedor.Harmony;
using System.Windows.Forms;
using com.daltedor.utils;
namespace Daltedor.Harmony.SpinMoudle
{
	/// <summary>
	/// The MOSS Module default widget
	/// </summary>
	class SpinWidget : DisposableBase, IWidget
	{
		// fields
		private readonly IWidgetHost _host;
		private SpinControl _spinControl;
		IModule _module;

		public SpinWidget(IModule module, IWidgetHost host)
		{
			_host = host;
            this.Module = module;
		}

		#region IWidget Members

		public IntPtr MainWindow
		{
			get
			{
				return _host.MainWindow;
			}
		}

		public Control Control
		{
			get
			{
				// After disposal this returns null rather than rebuilding the control
				// DisposeManaged cleared.
				return _spinControl ?? (IsDisposed ? null : (_spinControl = new SpinControl(_host, Module)));
			}
		}

		public IModule Module { get => _module; private set => _module = value; }

		public string Title
		{
			get { return Module.ShortName; }
		}
        public void ShouldClose(CloseArgs closeArgs)
        {
            // No control yet means nothing to confirm, so closing goes ahead.
            if (_spinControl == null)
                closeArgs.Cancel = false;
            else
                _spinControl.ShouldClose(closeArgs);
        }
        #endregion
		/// <summary>
		/// Exposed method that is called to Dispose of resources
		/// </summary>
		protected override void DisposeManaged()
		{
            if (_spinControl != null)
            {
                _spinControl.Dispose();
                _spinControl = null;
            }
		}
    }
}
