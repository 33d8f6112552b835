using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Daltedor.Utils
{
    /// <summary>
    /// What an InfoTip shows. Key names the tip for the "don't show again" choice.
    /// </summary>
    public class InfoTipParams
    {
        private static readonly Regex PointPattern = new Regex(@"x=(-?\d+),\s*y=(-?\d+)");

        public string Title { get; set; }
        public string Message { get; set; }
        public string LinkText { get; set; }
        public string LinkURL { get; set; }
        public string ButtonText { get; set; }
        public string Key { get; set; }
        public Image Image { get; set; }
        public Point PointTo { get; set; }
        public PointerLocation PointerLocation { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool SlickLook { get; set; }
        public Action<string> ButtonCallback { get; set; }

        public InfoTipParams()
        {
        }

        public InfoTipParams(string[] args) : this(null, args)
        {
        }

        /// <summary>
        /// args come from the sidebar by position: title, message, point ("{x=10,y=20}"), pointer
        /// location, link text, link address, show close button, an unused slot, button text,
        /// slick look and key. The last two may be missing.
        /// </summary>
        public InfoTipParams(Action<string> callback, string[] args)
        {
            ButtonCallback = callback;
            Title = At(args, 0);
            Message = At(args, 1);
            Match point = PointPattern.Match(At(args, 2) ?? string.Empty);
            if (point.Success)
                PointTo = new Point(int.Parse(point.Groups[1].Value), int.Parse(point.Groups[2].Value));
            if (!string.IsNullOrEmpty(At(args, 3)))
                PointerLocation = (PointerLocation)Enum.Parse(typeof(PointerLocation), At(args, 3), true);
            LinkText = At(args, 4);
            LinkURL = At(args, 5);
            ShowCloseButton = bool.TrueString.Equals(At(args, 6), StringComparison.OrdinalIgnoreCase);
            ButtonText = At(args, 8);
            SlickLook = bool.TrueString.Equals(At(args, 9), StringComparison.OrdinalIgnoreCase);
            Key = At(args, 10);
        }

        private static string At(string[] args, int i)
        {
            return args != null && i < args.Length ? args[i] : null;
        }
    }
}
