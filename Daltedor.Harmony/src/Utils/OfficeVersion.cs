/*
 * Parses the Outlook application's version string once and exposes it as a Version, as a
 * major.minor string that ToString also returns, and as an Office release enum.
 */
using Microsoft.Office.Interop.Outlook;
using System;

namespace Daltedor.Harmony.Utils
{
    public class OfficeVersion : IOfficeVersion
    {
        private readonly OfficeVersionEnum _officeVersion;

        public OfficeVersion(_Application application)
        {
            Version = new Version(application.Version);
            // ToString(2) keeps two components, e.g. 16.0.5000.1000 becomes 16.0.
            Major = Version.ToString(2);
            // Majors 12, 14 and 15 map to named releases, and 16 or above to the latest bucket;
            // any other value, such as 13, leaves the enum at its default.
            switch (Version.Major)
            {
                case 12:
                    _officeVersion = OfficeVersionEnum.Office2007;
                    break;
                case 14:
                    _officeVersion = OfficeVersionEnum.Office2010;
                    break;
                case 15:
                    _officeVersion = OfficeVersionEnum.Office2013;
                    break;
                default:
                    if (Version.Major >= 16)
                        _officeVersion = OfficeVersionEnum.Office2016OrLater;
                    break;
            }
        }

        public Version Version { get; private set; }
        
        public string Major { get; private set; }

        public OfficeVersionEnum OfficeType
        {
            get { return _officeVersion; }
        }

        public override string ToString()
        {
            return Major;
        }
    }
}
