/*
 * Enumerates the start page choices, feeds them to a drop-down, and reads and writes the chosen
 * one through SidebarConfiguration.StartPage.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
	[Serializable]
	public class StartPageEnum : BaseHarmonyEnum<StartPageEnum>
	{
		public static StartPageEnum LastView = new StartPageEnum("Last View");
		public static StartPageEnum AllSites = new StartPageEnum("All Sites");
		public static StartPageEnum Updates = new StartPageEnum("Updates");
		public static StartPageEnum Collage = new StartPageEnum("Collage");
		public static StartPageEnum K2Worklist = new StartPageEnum("K2 Worklist");

		private StartPageEnum(string key) : base(key) { }

		public static StartPageEnum[] getDropDownModel()
		{
			return getAllItems();
		}

		/// <summary>
		/// A stored "Default View" is read as LastView; any other string that FromString cannot
		/// match becomes AllSites.
		/// </summary>
		public static StartPageEnum FromSettings()
		{
			String s = SidebarConfiguration.StartPage.getValue();
			if (s == "Default View")
				return LastView;
			else return FromString(s) ?? AllSites;
		}

		/// <summary>
		/// Stores ToString(), which FromSettings later passes back to FromString.
		/// </summary>
		public void ToSettings()
		{
			SidebarConfiguration.StartPage.setValue(ToString());
		}

	}

}
