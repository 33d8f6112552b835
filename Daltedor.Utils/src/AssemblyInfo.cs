using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Daltedor.Utils")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("Daltedor.Utils")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("10.0.2.*")]
[assembly: AssemblyFileVersion("10.0.2.59048")]

// The log configuration of the installed folder (log4net.config), read when the first logger is made.
[assembly: log4net.Config.XmlConfigurator(ConfigFile = "log4net.config")]
