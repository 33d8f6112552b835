/*
 * Registers preference pages; only the tab-named overload requires an IPrefPageHandler2 handler.
 */
using System.Windows.Forms;

namespace Daltedor.Harmony
{
	public interface IPreferenceHost
	{
		void	Add(IPrefPageHandler handler, UserControl control);
        void Add(string tabName, IPrefPageHandler2 handler, UserControl control);
	}
}
