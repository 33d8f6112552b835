/*
 * Third service level: additional and favorite locations, a fixed-location count, target location
 * lookup by user and serialized string, navigation with usage info, and location and link
 * verification.
 */
using System;
using System.Collections.Generic;
using com.daltedor.configurations;

namespace Daltedor.Harmony
{
	public interface IAttachmentsService3 : IAttachmentsService2, IAttachmentsService
	{
		IList<ILocation> AdditionalLocations { get; }
		IList<ILocation> Favorites { get; }
		int FixedLocationsNumber { get; }
		ILocation	GetTargetLocation(string user,
			string serializedLocation);
		ILocation	LastTargetLocation { get; }
		void	NavigateToLocation(ILocation location, UsageInfo usageInfo);
		/// <summary>
		/// parent is an IntPtr, the same type IMainWindowAccess.MainWindow exposes, and the people
		/// come as a Person array.
		/// </summary>
		bool	VerifyLocation(ILocation location, Person[] curItem, IntPtr parent);
		void	VerifyLinksAccess(IOutlookItem item);
		string GetResolvedLocation(string url);

	}
}
