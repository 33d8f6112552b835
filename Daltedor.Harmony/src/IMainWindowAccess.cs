/*
 * Exposes a native window handle as an IntPtr; IOutlookWindow and IWidgetHost inherit it.
 */
using System;

namespace Daltedor.Harmony
{
	public interface IMainWindowAccess
	{
		IntPtr	MainWindow { get; }
	}
}
