/*
 * Module metadata that implements both generic and non-generic comparison and equality, so it can
 * be sorted in either kind of collection. AssemblyVersion is read-only while ModuleVersion can be
 * set.
 */
using System;

namespace Daltedor.Harmony
{
    public interface IModuleInfo : IEquatable<IModuleInfo>, IComparable<IModuleInfo>, IComparable
    {
        String Assembly { get; set; }
        Version AssemblyVersion { get; }
        ModuleScope Scope { get; set; }
        Guid Guid { get; set; }
        String FriendlyName { get; set; }
        String Path { get; set; }
        String Type { get; set; }
        String InstalledBy { get; set; }
        Version ModuleVersion { get; set; }
    }
}
