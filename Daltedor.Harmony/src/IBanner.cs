/*
 * Pairs a WinForms control with its placement; banners are IDisposable, so their owner must
 * dispose them. Top is 0, the default position.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Harmony
{
    public enum BannerPosition
    {
        Top,
        Bottom,
        Station
    }

    public interface IBanner : IDisposable
    {
        Control Control { get;}
        BannerPosition Position { get;}
    }
}
