/*
 * Describes the running Office as a major-version string, an enum type and a full Version.
 */
using System;

namespace Daltedor.Harmony
{
    public interface IOfficeVersion
    {
        String Major { get; }
        OfficeVersionEnum OfficeType { get; }
        Version Version { get; }
    }
}
