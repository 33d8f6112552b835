using System;

namespace Daltedor.Harmony.AddIn.Utils
{
    /// <summary>
    /// Where a module is loaded from (Modules.xml or an Addins registry key). Two infos are the
    /// same module when they name the same assembly and type; they sort by module version.
    /// </summary>
    public class ModuleInfo : IModuleInfo
    {
        public string Assembly { get; set; }

        public Version AssemblyVersion
        {
            get { return new System.Reflection.AssemblyName(Assembly).Version; }
        }

        public ModuleScope Scope { get; set; }
        public Guid Guid { get; set; }
        public string FriendlyName { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public string InstalledBy { get; set; }
        public Version ModuleVersion { get; set; }

        public bool Equals(IModuleInfo other)
        {
            return other != null
                   && string.Equals(Assembly, other.Assembly, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(Type, other.Type, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IModuleInfo);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Assembly ?? string.Empty) ^ (Type ?? string.Empty).GetHashCode();
        }

        public int CompareTo(IModuleInfo other)
        {
            if (other == null) return 1;
            if (ModuleVersion == null) return other.ModuleVersion == null ? 0 : -1;
            return ModuleVersion.CompareTo(other.ModuleVersion);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as IModuleInfo);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}, {2}) version {3}, {4}", FriendlyName, Type, Assembly, ModuleVersion, Scope);
        }
    }
}
