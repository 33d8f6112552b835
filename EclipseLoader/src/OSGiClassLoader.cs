/*
 * Class loader over an assembly that returns the hook type directly for AssemblyClassLoadingHook's
 * Java name and otherwise loads normally.
 */
using System.Reflection;

namespace EclipseLoader
{
	public sealed class OSGiClassLoader : java.lang.ClassLoader
	{
		public OSGiClassLoader (Assembly asm)
			: base(new ikvm.runtime.AssemblyClassLoader(asm))
		{
		}

		protected override java.lang.Class findClass(string name)
		{
			if (name == AssemblyClassLoadingHook.ClassName)
				return typeof (AssemblyClassLoadingHook);
			
			return base.findClass (name);
		}
	}
}
