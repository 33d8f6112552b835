/*
 * Java class loader that serves an OSGi bundle's classes and resources from a .NET assembly
 * through IKVM's assembly class loader. Each instance binds to the bundle whose symbolic name
 * equals the assembly's simple name. It registers itself in a static map under that name, and the
 * bundle file code looks it up there. Resources missing from the assembly are searched in the
 * bundle's own entries and then in attached fragments. The framework's class loader delegate
 * reaches an instance only through SetDelegate, which the class loading hook calls; getDelegate
 * forces that call if it has not happened yet.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

using org.eclipse.osgi.framework.adaptor;
using org.eclipse.osgi.framework.@internal.core;
using org.eclipse.osgi.baseadaptor.loader;
using org.eclipse.osgi.baseadaptor.bundlefile;
using org.osgi.framework;
using java.security;
using org.eclipse.osgi.service.resolver;

namespace EclipseLoader
{
	public sealed class AssemblyClassLoader : java.lang.ClassLoader, org.eclipse.osgi.baseadaptor.loader.BaseClassLoader, BundleClassLoader, org.osgi.framework.BundleReference
	{
		/// <summary>
		/// Every class and local resource lookup is forwarded to this IKVM loader for the wrapped
		/// assembly.
		/// </summary>
		private readonly ikvm.runtime.AssemblyClassLoader assemblyClassLoader;
		private readonly AbstractBundle bundle;
		private readonly BundleData bundleData;
		public readonly AssemblyName asmName;
		private readonly Assembly asm;
		/// <summary>
		/// Stays null until the hook's createClassLoader passes the framework delegate in through
		/// SetDelegate.
		/// </summary>
		private ClassLoaderDelegate classLoaderDelegate;

		/// <summary>
		/// Maps bundle symbolic name to loader. If a second loader is built for the same name, it
		/// replaces the first. All access is under a lock on the dictionary.
		/// </summary>
		static Dictionary<string, AssemblyClassLoader> allAssemblies = new Dictionary<string, AssemblyClassLoader> ();
		
		public AssemblyClassLoader (Assembly asm) : this (asm, new ikvm.runtime.AssemblyClassLoader (asm))
		{
			
		}
		
		/// <summary>
		/// The first element is the bundle's own BundleData, added by the constructor when
		/// available. Attached fragments follow in attach order, and getResource searches them in
		/// this order.
		/// </summary>
		List<org.eclipse.osgi.framework.adaptor.BundleData> fragments = new List<BundleData>();

		/// <summary>
		/// Requires AssemblyFrameworkAdaptor.Instance to exist and frameworkStart to have run,
		/// because getBundle(string) reads the stored bundle context. If no bundle has the
		/// assembly's simple name as its symbolic name, bundle stays null and the loader is neither
		/// registered nor given its own BundleData.
		/// </summary>
		public AssemblyClassLoader (Assembly asm, ikvm.runtime.AssemblyClassLoader asmClassLoader) : base(AssemblyFrameworkAdaptor.Instance.getBundleClassLoaderParent ())
		{
			AssemblyFrameworkAdaptor instance = AssemblyFrameworkAdaptor.Instance;
			
			this.asm = asm;
			asmName = asm.GetName ();
			assemblyClassLoader = asmClassLoader;
			bundle = instance.getBundle (asmName.Name) as AbstractBundle;
			if (bundle != null) {
				bundleData = bundle.getBundleData ();
				if (bundleData != null) {
					fragments.Add (bundleData);
				}
				lock (allAssemblies) {
					allAssemblies [bundle.getSymbolicName ()] = this;
				}
			}
		}

		/// <summary>
		/// Returns null when no loader has registered under that symbolic name.
		/// </summary>
		public static AssemblyClassLoader getAssemblyClassLoader (string bundleSymbolicName) 
		{
			AssemblyClassLoader ret;
			lock (allAssemblies) {
				if (allAssemblies.TryGetValue (bundleSymbolicName, out ret))
					return ret;
			}
			return null;
		}

		private void InitializeModule(Module module)
		{
			AssemblyFrameworkAdaptor frameworkAdaptor = AssemblyFrameworkAdaptor.Instance;
			
			if (bundle == null || bundleData == null) {
				frameworkAdaptor.warn (null, "Initializing bundle {0}. Bundle {1} or bundleData {2} is null!!!", asmName, bundle, bundleData);
				return;
			}

			if ((bundleData.getStatus () & 2) != 0  && !bundle.testStateChanging (java.lang.Thread.currentThread ()))
			{
				if (bundleData.getStartLevel () <= frameworkAdaptor.getStartLevel ()) {
					try{
						java.security.AccessController.doPrivileged(ikvm.runtime.Delegates.toPrivilegedAction(delegate { bundle.start(Bundle.START_TRANSIENT); return null; }));
					}catch(BundleException ex) {
						frameworkAdaptor.warn(ex, ex.getMessage());
					}
				} else {
					// ignore the initializer
					frameworkAdaptor.warn (null, "ignoring Module initializer for {0} due to start level requirement", asmName.Name);
					return;
				}
			}
			else if (bundleData.getStatus () == 0) {
				BundleDescription desc = frameworkAdaptor.getState ().getBundle (bundle.getBundleId ());
				if (desc != null) {
					foreach (BundleDescription fragDesc in desc.getFragments() ?? new BundleDescription[0]) {
						attachFragment (frameworkAdaptor.getBundle (fragDesc.getBundleId ()));
					}
					return;
				}
			} else {
				frameworkAdaptor.warn (null, "ignoring Module initializer for {0} since bundle is not lazy start {1:X}",  asmName.Name, bundleData.getStatus ());
			}
			
		}		

		/// <summary>
		/// Class loading ignores fragments and goes straight to the assembly's IKVM loader.
		/// </summary>
		protected override java.lang.Class findClass(string name)
		{
			return assemblyClassLoader.loadClass(name);
		}
		
		protected override java.net.URL findResource(string name)
		{
			return assemblyClassLoader.getResource(name);
		}
		
		protected override java.util.Enumeration findResources(string name)
		{
			return assemblyClassLoader.getResources(name);
		}		

		/// <summary>
		/// The assembly is searched first. When it has no match, each entry of fragments is tried
		/// in list order. For example, a name absent from the assembly but present in the bundle's
		/// own data is resolved by the first element, before any fragment is consulted.
		/// </summary>
		public override java.net.URL getResource (string name)
		{
			java.net.URL url = assemblyClassLoader.getResource (name);
			
			if (url != null || fragments == null || fragments.Count == 0) {
				return url;
			}

			foreach (BundleData fragment in fragments) {
				url = fragment.getEntry (name);
				if (url != null) {
					return url;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Asking the bundle to load a class makes the framework create its class loader through
		/// the hook, and that path calls SetDelegate. The class name is not expected to exist, so
		/// the exception is swallowed. The field is then checked again, and only a warning is
		/// logged if it is still null.
		/// </summary>
		void TriggerCreateClassLoader ()
		{
			if (classLoaderDelegate == null) {
				try {
					bundle.loadClass ("dummy-trigger-createClassLoader");
				} catch {
				}

				if (classLoaderDelegate == null) {
					AssemblyFrameworkAdaptor.Instance.warn (null, "unable to get class loader delegate for assembly {0}", asmName.Name);
				}
			}
		}
		
		/// <summary>
		/// When the library path system property is set and "&lt;dir&gt;/&lt;libname&gt;.dll"
		/// exists, that path is returned. For example, libname "native" yields
		/// "&lt;dir&gt;/native.dll". Otherwise the base lookup is used.
		/// </summary>
		protected override string findLibrary(string libname)
		{
			if (!String.IsNullOrEmpty(java.lang.System.getProperty("daltedor.library.path"))) {
				string tmpLibname = Path.Combine(java.lang.System.getProperty("daltedor.library.path"), string.Format("{0}.dll", libname));
				if (File.Exists(tmpLibname))
					return tmpLibname;			
			}
			return base.findLibrary(libname);
		}		
		
		#region BundleClassLoader

		/// <summary>
		/// The protection domain and string array are ignored; only the bundle data is appended to
		/// the fragment search list.
		/// </summary>
		public void attachFragment (BundleData bd, ProtectionDomain pd, string[] strarr)
		{
			fragments.Add (bd);
		}

		/// <summary>
		/// Fragments that are null or not AbstractBundle instances are silently skipped.
		/// </summary>
		void attachFragment (org.osgi.framework.Bundle fragment)
		{
			if (fragment != null && fragment is AbstractBundle) {
				fragments.Add (((AbstractBundle)fragment).getBundleData ());
			}
		}
		
		public void close ()
		{
		}
		
		public java.lang.Class findLocalClass (string str)
		{
			return assemblyClassLoader.loadClass (str);			
		}
		
		public java.net.URL findLocalResource (string str)
		{
			return assemblyClassLoader.getResource (str);			
		}
		
		public java.util.Enumeration findLocalResources (string str)
		{
			return assemblyClassLoader.getResources (str);
		}
		
		/// <summary>
		/// May still return null if the framework did not supply a delegate; a warning is logged in
		/// that case.
		/// </summary>
		public ClassLoaderDelegate getDelegate ()
		{
			TriggerCreateClassLoader ();
			return classLoaderDelegate;
		}

		internal void SetDelegate (ClassLoaderDelegate classLoaderDelegate)
		{
			this.classLoaderDelegate = classLoaderDelegate;
		}

		public void initialize ()
		{
		}

		#endregion

		#region BaseClassLoader

		public org.eclipse.osgi.baseadaptor.loader.ClasspathEntry createClassPathEntry (org.eclipse.osgi.baseadaptor.bundlefile.BundleFile bf, java.security.ProtectionDomain pd)
		{
			throw new NotImplementedException ();
		}
		
		public java.lang.Class defineClass (string str, byte[] barr, ClasspathEntry ce, BundleEntry be)
		{
			throw new NotImplementedException ();
		}
		
		public ClasspathManager getClasspathManager ()
		{
			throw new NotImplementedException ();
		}
		
		public ProtectionDomain getDomain ()
		{
			throw new NotImplementedException ();
		}
		
		public object publicDefinePackage (string str1, string str2, string str3, string str4, string str5, string str6, string str7, java.net.URL url)
		{
			throw new NotImplementedException ();
		}
		
		public java.lang.Class publicFindLoaded (string str)
		{
			throw new NotImplementedException ();
		}
		
		public object publicGetPackage (string str)
		{
			throw new NotImplementedException ();
		}

		#endregion

		#region org.osgi.framework.BundleReference implementation

		public org.osgi.framework.Bundle getBundle ()
		{
			return bundle;
		}

		#endregion

		#region org.eclipse.osgi.framework.adaptor.BundleClassLoader implementation

		/// <summary>
		/// These listing methods always return the shared immutable empty list, whatever path or
		/// pattern is given.
		/// </summary>
		public java.util.List findEntries (string path, string filePattern, int options)
		{
			return java.util.Collections.EMPTY_LIST;
		}

		public java.util.Collection listResources (string path, string filePattern, int options)
		{
			return java.util.Collections.EMPTY_LIST;
		}

		public java.util.Collection listLocalResources (string path, string filePattern, int options)
		{
			return java.util.Collections.EMPTY_LIST;
		}

		#endregion
	}
}
