/*
 * Read-only description of a storage location for display: titles, breadcrumbs, icon, owning
 * module and user, URLs and capability flags. Serialize is the one settable member, holding the
 * string form that CreateLocation calls accept.
 */
using System.Drawing;

namespace Daltedor.Harmony
{
	public interface ILocation
	{
		string	BreadCrumb { get; }
		Image	Icon { get; }
		bool	IsFixed { get; }
		string	ModuleName { get; }
		string	Serialize { get; set; }
		string	ShortBreadCrumb { get; }
		string	Title { get; }
		string	ToolTip { get; }
		string	User { get; }

        string CategoryTitle { get; }

        string URL { get; }

        bool IsVerifiable { get; }

        bool IsUploadEnabled { get; }

        bool IsOffline { get; }
        string Type { get; }
	    string LocationUrl { get; }
	}
}
