using System;

namespace com.daltedor.utils
{
	/// <summary>
	/// Tells SharePoint releases apart by the server's full version number.
	/// </summary>
	public static class SharePointVersionsHelper
	{
		// SharePoint Server 2019 shares major version 16 with 2016; its builds start at 10337.
		private const int Sp2019FirstBuild = 10337;

		public static bool IsSp2019(Version version)
		{
			return version != null && version.Major == 16 && version.Build >= Sp2019FirstBuild;
		}

		/// <summary>
		/// The release name for the statistics: "SPOnline" when isOnline is True (or, when it is
		/// NotDefined, for the 16.0.0.x versions SharePoint Online reports), else "SP2019" or the
		/// SharePointMajorVersions name; "Unknown" for other majors.
		/// </summary>
		public static string GetSpType(Version version, BooleanTriState isOnline)
		{
			if (isOnline.isTrue(version.Major == 16 && version.Build == 0))
				return "SPOnline";
			if (IsSp2019(version))
				return "SP2019";
			return Enum.IsDefined(typeof(SharePointMajorVersions), version.Major)
				? ((SharePointMajorVersions)version.Major).ToString()
				: "Unknown";
		}
	}
}
