/*
 * A disposable control shown for a module, with a title and a close check through CloseArgs.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Harmony
{
	public interface IWidget : IDisposable
	{
		Control	Control { get; }
		IModule	Module { get; }
		string	Title { get; }
		void	ShouldClose(CloseArgs closeArgs);
	}
}
