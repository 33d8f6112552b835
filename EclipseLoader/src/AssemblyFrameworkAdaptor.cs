/*
 * Equinox base adaptor that allows only one instance in the process and exposes it through
 * Instance for the loader classes. frameworkStart stores the bundle context and obtains the
 * StartLevel service. Bundle lookups by name or id, and getStartLevel, depend on that and stay
 * usable until frameworkStop releases the service.
 */
using System;

using org.eclipse.osgi.baseadaptor;
using org.osgi.framework;
using org.osgi.service.startlevel;
using org.eclipse.osgi.framework.adaptor;
using java.util;

using org.eclipse.osgi.framework.log;

namespace EclipseLoader
{
	public sealed class AssemblyFrameworkAdaptor : BaseAdaptor
	{
		static AssemblyFrameworkAdaptor instance = null;
		BundleContext context;
		ServiceReference slRef;
		StartLevel startLevelService;

		internal static AssemblyFrameworkAdaptor Instance {
			get {
				return instance;
			}
		}

		/// <summary>
		/// Constructing a second adaptor throws InvalidOperationException; Instance remains null
		/// until the first one is built.
		/// </summary>
		public AssemblyFrameworkAdaptor (string[] args) : base (args)
		{
			if (instance != null)
				throw new InvalidOperationException ();
			instance = this;
		}

		/// <summary>
		/// Linear scan of all installed bundles that returns the first one whose symbolic name
		/// equals name. Requires frameworkStart to have stored the context.
		/// </summary>
		public org.osgi.framework.Bundle getBundle (string name)
		{
			Bundle[] bundles = context.getBundles ();
			
			for (int ix = 0; bundles != null && ix < bundles.Length; ++ix) {
				if (bundles [ix].getSymbolicName () == name) {
					return bundles [ix];
				}
			}
			return null;
		}

		public override org.osgi.framework.Bundle getBundle (long id)
		{
			Bundle[] bundles = context.getBundles ();
			for (int ix = 0; bundles != null && ix < bundles.Length; ++ix) {
				if (bundles [ix].getBundleId () == id) {
					return bundles [ix];
				}
			}
			return null;
		}

		public override void frameworkStart (org.osgi.framework.BundleContext bc)
		{
			// The context is stored before the base call, so lookups made during base startup can
			// already use it.
			this.context = bc;
			base.frameworkStart (bc);
			slRef = context.getServiceReference (typeof (StartLevel).FullName);
			startLevelService = (StartLevel)context.getService (slRef);
		}

		public override void frameworkStop (org.osgi.framework.BundleContext fwContext)
		{
			context.ungetService (slRef);
			startLevelService = null;
			base.frameworkStop (fwContext);
		}

		internal int getStartLevel()
		{
			return startLevelService.getStartLevel ();
		}

		/// <summary>
		/// msg is a string.Format pattern, so any braces in it must be valid placeholders for
		/// msgParams.
		/// </summary>
		internal void warn (Exception ex, string msg, params object[] msgParams)
		{
			getFrameworkLog ().log (new FrameworkLogEntry ("org.eclipse.osgi", 2, 0, string.Format (msg, msgParams), 0, ex, null));
		}
	}
}
