/*
 * Creates add-in modules from the assembly and type names in each module description. Dependencies
 * are resolved from the directories those descriptions name, which are collected as modules load
 * and searched by the AssemblyResolve handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;

namespace Daltedor.Harmony.AddIn.Utils
{
    internal class ModuleLoader : IModuleLoader
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );
        private readonly List<string> _resolvingPathes = new List<string>();

        #endregion

        #region IModuleLoader Members

        public IEnumerable<IModule> Load( IHarmony harmony )
        {
            // This method is an iterator, so the subscription and all loading happen only while
            // the caller enumerates. A module that fails to load is logged and skipped instead of
            // ending the sequence.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            foreach ( var moduleInfo in harmony.ModuleInfos )
            {
                IModule mod;
                try
                {
                    mod = Load( moduleInfo );
                }
                catch ( Exception ex )
                {
                    string error = string.Format( "Failed loading module '{0}'", moduleInfo );
                    Log.Error( error, ex );
                    continue;
                }
                yield return mod;
            }
        }

        #endregion

        #region Implementation

        private Assembly CurrentDomain_AssemblyResolve( object sender, ResolveEventArgs args )
        {
            // For example, a request for "Foo, Culture=neutral" probes Foo.dll in each registered
            // directory in order. The first file that exists is loaded, and a load failure returns
            // null without trying the remaining directories.
            foreach (
                string path in
                    _resolvingPathes.Select( path1 => System.IO.Path.Combine( path1, string.Format( "{0}.dll", new AssemblyName( args.Name ).Name ) ) )
                        .Where( System.IO.File.Exists ) )
            {
                try
                {
                    return Assembly.LoadFrom( path );
                }
                catch ( Exception Ex )
                {
                    Log.Fatal( "Failed loading assembly", Ex );
                    return null;
                }
            }
            return null;
        }

        private IModule Load( IModuleInfo info )
        {
            if ( info.Path != null )
            {
                // The directory is registered before Assembly.Load, so the resolve handler can
                // already search it for this assembly and its dependencies.
                _resolvingPathes.Add( info.Path );
            }
            Assembly asm = Assembly.Load( info.Assembly );
            Type type = asm.GetType( info.Type, true );
            return (IModule)Activator.CreateInstance( type );
        }

        #endregion
    }
}
