/*
 * Obsolete with the error flag set, so any code that references this interface fails to compile.
 */
using System;

namespace Daltedor.Harmony
{
    [Obsolete("Not used in our code, kept here for SxS with an older version module", true)]
	public interface IModulePreferences : IPrefPageHandler
	{
		string	Name { get; }
		bool	Visible { get; set; }
	}
}
