/*
 * Plugs .NET assemblies into the Equinox base adaptor. The hook registers itself for class loading
 * and installs a bundle file factory. For each bundle, createClassLoader loads the assembly named
 * after the bundle's symbolic name and returns an AssemblyClassLoader for it. The factory wraps
 * each file-based bundle so that entries missing from the directory or zip are served from that
 * assembly's resources, using the loader registry keyed by symbolic name. Entries that must exist
 * on disk are extracted under a ".dllcp" folder in the bundle's extract area. Each DllBundleEntry
 * points back to its DllBundleData to perform that extraction.
 */
using System;
using System.IO;
using System.Reflection;

using org.eclipse.osgi.framework.adaptor;
using org.eclipse.osgi.baseadaptor;
using org.eclipse.osgi.baseadaptor.hooks;
using java.security;
using java.util;
using org.eclipse.osgi.baseadaptor.loader;
using org.eclipse.osgi.baseadaptor.bundlefile;

namespace EclipseLoader
{
	public sealed class AssemblyClassLoadingHook : HookConfigurator, ClassLoadingHook
	{
		/// <summary>
		/// Java class name of this hook. OSGiClassLoader compares requested names against it to
		/// hand back this type directly.
		/// </summary>
		internal static readonly string ClassName = ((java.lang.Class)typeof (AssemblyClassLoadingHook)).getName ();

		public void addHooks (HookRegistry hr)
		{
			hr.addClassLoadingHook (this);
			hr.addBundleFileFactoryHook (new DllBundleFileFactory ());
		}

		/// <summary>
		/// The assembly is loaded by the bundle's symbolic name. Only FileNotFoundException yields
		/// null; other load failures propagate. If IKVM's registered loader for the assembly is
		/// already one of ours, it is reused; otherwise a new one wraps IKVM's loader. Every call
		/// overwrites the stored delegate with cld.
		/// </summary>
		public BaseClassLoader createClassLoader (java.lang.ClassLoader cl, ClassLoaderDelegate cld,
		                                           BundleProtectionDomain bpd, BaseData bd, string[] strarr)
		{
			Assembly asm;
			try {
				asm = Assembly.Load (bd.getSymbolicName ());
			} catch (FileNotFoundException) {
				return null;
			}
			
			AssemblyClassLoader loader = ikvm.runtime.AssemblyClassLoader.getAssemblyClassLoader (asm) as AssemblyClassLoader;

			if (loader == null)
				loader = new AssemblyClassLoader (asm, ikvm.runtime.AssemblyClassLoader.getAssemblyClassLoader (asm) as ikvm.runtime.AssemblyClassLoader);

			loader.SetDelegate (cld);
			return loader;
		}
		
		public bool addClassPathEntry (ArrayList al, string str, ClasspathManager cm, BaseData bd, java.security.ProtectionDomain pd)
		{
			return false;
		}
		
		public string findLibrary (BaseData bd, string str)
		{
			return null;
		}
		
		public java.lang.ClassLoader getBundleClassLoaderParent ()
		{
			return null;
		}
		
		public void initializedClassLoader (org.eclipse.osgi.baseadaptor.loader.BaseClassLoader bcl, BaseData bd)
		{
		}
		
		public byte[] processClass (string str, byte[] barr, org.eclipse.osgi.baseadaptor.loader.ClasspathEntry ce, BundleEntry be, ClasspathManager cm)
		{
			return null;
		}
	}

	class DllBundleFileFactory : BundleFileFactoryHook
	{
		public org.eclipse.osgi.baseadaptor.bundlefile.BundleFile createBundleFile(object content, org.eclipse.osgi.baseadaptor.BaseData bd, bool b)
		{
			// Only java.io.File content is wrapped; any other content type gets null from this
			// factory.
			if (content is java.io.File) {
				return new DllBundleData(content as java.io.File, bd);
			}

			return null;
		}
	}

	/// <summary>
	/// Delegates structure and entries to a DirBundleFile for directories or a ZipBundleFile
	/// otherwise. Entries are supplemented from the matching assembly's resources.
	/// </summary>
	class DllBundleData : org.eclipse.osgi.baseadaptor.bundlefile.BundleFile {
		private readonly BundleFile _baseBundleFile;
		private readonly BaseData _baseData;
		private AssemblyClassLoader _loader;

		public DllBundleData (java.io.File basefile, BaseData baseData)
		{
			if (basefile.isDirectory ()) {
				_baseBundleFile = new DirBundleFile (basefile);
			} else {
				_baseBundleFile = new ZipBundleFile (basefile, baseData);
			}
			_baseData = baseData;
		}
		
		public override void close ()
		{
			_baseBundleFile.close ();
		}

		public override bool containsDir (string dir)
		{
			return _baseBundleFile.containsDir (dir);
		}

		public override java.io.File getBaseFile ()
		{
			return _baseBundleFile.getBaseFile ();
		}

		/// <summary>
		/// The base file wins when it has the entry. The assembly is consulted only when the bundle
		/// has a symbolic name and an AssemblyClassLoader has already registered under it; before
		/// that, missing entries return null.
		/// </summary>
		public override org.eclipse.osgi.baseadaptor.bundlefile.BundleEntry getEntry (string path)
		{
			BundleEntry ret = _baseBundleFile.getEntry (path);
			if (ret != null || _baseData.getSymbolicName () == null) {
				return ret;
			}

			lock (this) {
				_loader = AssemblyClassLoader.getAssemblyClassLoader (_baseData.getSymbolicName ());
			}

			if (_loader == null) {
				return null;
			}
			
			java.net.URL url = _loader.findLocalResource (path);
			if (url == null && path.EndsWith ("/")) {
				url = new java.net.URL ("ikvmres://" + Uri.EscapeUriString (_loader.asmName.FullName) + "/" + path);
			}

			if (url == null) {
				return null;
			}

			return new DllBundleEntry (this, url, path);
		}

		public override java.util.Enumeration getEntryPaths (string path)
		{
			return _baseBundleFile.getEntryPaths (path);
		}

		/// <summary>
		/// Entries that are not DllBundleEntry go to the base file. Assembly entries are copied
		/// once to their extract location. An existing file is reused without rewriting. A
		/// directory path throws NotImplementedException, which is not caught here. An IOException,
		/// including a failed directory creation, ends in a null result.
		/// </summary>
		public override java.io.File getFile (string path, bool nativeCode)
		{
			DllBundleEntry entry = getEntry (path) as DllBundleEntry;
			if (entry == null) {
				return _baseBundleFile.getFile (path, nativeCode);
			}
			
			try {
				java.io.File result = getExtractFile (path);
				if (result != null) {
					if (result.exists ()) {
						if (org.eclipse.osgi.framework.debug.Debug.DEBUG_ENABLED && org.eclipse.osgi.framework.debug.Debug.DEBUG_GENERAL) {
							org.eclipse.osgi.framework.debug.Debug.println("File already present: " + result.getPath()); //$NON-NLS-1$
						}
					} else {
						if (path.EndsWith("/")) { //$NON-NLS-1$
							if (org.eclipse.osgi.framework.debug.Debug.DEBUG_ENABLED && org.eclipse.osgi.framework.debug.Debug.DEBUG_GENERAL) {
								org.eclipse.osgi.framework.debug.Debug.println("Directories are not supported! " + result.getPath() + " in bundle " + _baseData.getSymbolicName()); //$NON-NLS-1$
							}
							throw new NotImplementedException ("Directories are not supported");
						}

						java.io.InputStream stream = entry.getInputStream ();
						if (stream == null) {
							return null;
						}

						if (org.eclipse.osgi.framework.debug.Debug.DEBUG_ENABLED && org.eclipse.osgi.framework.debug.Debug.DEBUG_GENERAL) {
							org.eclipse.osgi.framework.debug.Debug.println("Creating file: " + result.getPath()); //$NON-NLS-1$
						}
						
						java.io.File parent = new java.io.File (result.getParent ());
						if (!parent.exists () && !parent.mkdirs ()) {
							if (org.eclipse.osgi.framework.debug.Debug.DEBUG_ENABLED && org.eclipse.osgi.framework.debug.Debug.DEBUG_GENERAL) {
								org.eclipse.osgi.framework.debug.Debug.println("Unable to create directory: " + parent.getPath()); //$NON-NLS-1$
							}
							stream.close ();
							throw new java.io.IOException (org.eclipse.osgi.util.NLS.bind (org.eclipse.osgi.@internal.baseadaptor.AdaptorMsg.ADAPTOR_DIRECTORY_CREATE_EXCEPTION, parent.getAbsolutePath ()));
						}
						
						org.eclipse.osgi.@internal.baseadaptor.AdaptorUtil.readFile (stream, result);
						
						// Native code files get permissions set after writing so they can be
						// loaded from disk.
						if (nativeCode)
							setPermissions (result);
					}
					
					return result;
				}
			} catch (java.io.IOException e) {
				if (org.eclipse.osgi.framework.debug.Debug.DEBUG_ENABLED && org.eclipse.osgi.framework.debug.Debug.DEBUG_GENERAL) {
					org.eclipse.osgi.framework.debug.Debug.printStackTrace (e);
				}
			}
			return null;
		}

		public override void open ()
		{
			_baseBundleFile.open ();
		}

		/// <summary>
		/// Maps an entry name to a path under ".dllcp" in the bundle's extract area. For example,
		/// "lib/a.dll" becomes ".dllcp" + separator + "lib" + separator + "a.dll". A leading
		/// separator is not doubled, so "/lib/a.dll" gives the same result.
		/// </summary>
		protected java.io.File getExtractFile(string entryName)
		{
			if (_baseData == null) {
				return null;
			}
			
			string cpDir = ".dllcp";

			string filePath = entryName.Replace ('/', java.io.File.separatorChar);
			if (filePath.Length > 1 && filePath[0] == java.io.File.separatorChar) {
				cpDir += filePath;
			} else {
				cpDir = cpDir + java.io.File.separator + filePath;
			}

			return _baseData.getExtractFile (cpDir);
		}
	}


	class DllBundleEntry : org.eclipse.osgi.baseadaptor.bundlefile.BundleEntry {

		private readonly BundleFile _bundleFile;
		private readonly java.net.URL _dllResourceUrl;
		private readonly string _name;
		
		public DllBundleEntry (BundleFile bundleFile, java.net.URL resource, string name)
		{
			_name = name;
			_dllResourceUrl = resource;
			_bundleFile = bundleFile;
		}

		public override java.net.URL getFileURL ()
		{
			// Calls getFile, so asking for the file URL extracts the entry to disk if needed.
			java.io.File file = _bundleFile.getFile (_name, false);
			return file != null ? file.toURL () : null;
		}

		public override java.io.InputStream getInputStream ()
		{
			// Opens a new stream from the resource URL on every call; the caller owns and closes
			// it.
			return _dllResourceUrl.openStream ();
		}
		
		public override java.net.URL getLocalURL ()
		{
			return _dllResourceUrl;
		}
		
		public override string getName ()
		{
			return _name;
		}

		public override long getSize ()
		{
			if (org.eclipse.osgi.framework.debug.Debug.DEBUG_ENABLED && org.eclipse.osgi.framework.debug.Debug.DEBUG_GENERAL) {
				org.eclipse.osgi.framework.debug.Debug.println("Cannot provide size for: " + _name); //$NON-NLS-1$
			}
			throw new NotImplementedException ();
		}

        public override long getTime ()
        {
            // Reports the modification time of the bundle's base file, the same for every entry in
            // it.
            return _bundleFile.getBaseFile ().lastModified();
        }
	}
}
