/*
 * A disposable UI command with caption, icon, id, weight and state; Executing is a
 * CancelEventHandler, so its subscribers receive CancelEventArgs with a settable Cancel flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Daltedor.Harmony
{
    public interface IUICommand : IDisposable
    {
        event EventHandler Executed;
        event CancelEventHandler Executing;

        string Caption { get; }
        Image Icon { get; }
        string Id { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        int Weight { get; }

        void Execute();
    }
}
