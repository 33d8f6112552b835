/*
 * Loads each listed module as an assembly, creates an instance of every type in it that carries
 * UploadOperationAttribute, and returns all instances from all modules in one array. Any failure
 * inside a module is logged and only ends that module, so the remaining modules still load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.daltedor.utils.log;

namespace Obvaro.SDK.Internal
{
  public static class NetPlugins
  {
    public static readonly string RegistryKey = "Plugins";
    
    private static readonly ILogger Log = Logger.getLogger(typeof(NetPlugins));

    public static object[] Load(string[] Modules)
    {
      List<object> pluginList = new List<object>();

      foreach (string plugin in Modules)
      {
        object[] plugins = Load(plugin);
        if (plugins != null && plugins.Length > 0)
        {
          pluginList.AddRange(plugins);
        }
      }
      
      return pluginList.ToArray();
    }

    private static object[] Load(String Module) 
    {
      List<object> pluginList = new List<object>();

      try 
      {
        // A relative path such as "plugins\a.dll" has an empty root and is resolved against the
        // application base directory; a rooted path is used unchanged.
        String dir = Path.GetPathRoot(Module);

        if (String.IsNullOrEmpty(dir))
        {
          Module = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Module);
        }

        Assembly asm = Assembly.LoadFrom(Module);

        if (asm != null)
        {
          Log.Info("assembly {0} loaded", Module);

          Type[] types = asm.GetTypes();

          foreach (Type type in types)
          {
            if (type.GetCustomAttributes(typeof(UploadOperationAttribute), true).Length > 0)
            {
              // This needs a public parameterless constructor. If it throws, the catch ends this
              // module, but instances already created from it are still returned.
              pluginList.Add(Activator.CreateInstance(type));
            }
          }
        }
        else
        {
          Log.Error("NetPlugins.Load: assembly '{0}' was not loaded.", Module);
        }

      }
      catch (Exception e) 
      {
        Log.Error(e, "NetPlugins.Load: creating harmon.ie plugin from module '{0}' failed.", Module);
      }

      return pluginList.ToArray();
    }
  }
}
