// Stand-in for org.eclipse.core.runtime.Path (Eclipse runtime): an immutable path kept as segments with '/' as
// separator, an optional device ("C:", Windows only), a leading and a trailing separator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace org.eclipse.core.runtime
{
    public class Path : java.lang.Object, IPath
    {
        public const char SEPARATOR = '/';
        public const char DEVICE_SEPARATOR = ':';
        private static readonly bool Windows = java.io.File.separatorChar == '\\';

        private readonly string _device;
        private readonly string[] _segments;
        private readonly bool _absolute;
        private readonly bool _unc;
        private readonly bool _trailing;

        public Path(string fullPath)
        {
            string path = Windows ? fullPath.Replace('\\', SEPARATOR) : fullPath;
            int colon = Windows ? path.IndexOf(DEVICE_SEPARATOR) : -1;
            if (colon >= 0)
            {
                _device = path.Substring(0, colon + 1);
                path = path.Substring(colon + 1);
            }
            _absolute = path.Length > 0 && path[0] == SEPARATOR;
            _unc = path.StartsWith("//", StringComparison.Ordinal);
            _segments = path.Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
            _trailing = _segments.Length > 0 && path[path.Length - 1] == SEPARATOR;
        }

        private Path(string device, string[] segments, bool absolute, bool unc, bool trailing)
        {
            _device = device;
            _segments = segments;
            _absolute = absolute;
            _unc = unc;
            _trailing = trailing && segments.Length > 0;
        }

        public virtual IPath addTrailingSeparator() => _segments.Length == 0 ? this : new Path(_device, _segments, _absolute, _unc, true);
        public virtual bool hasTrailingSeparator() => _trailing;

        public virtual IPath append(string tail) => append(new Path(tail));

        public virtual IPath append(IPath tail)
        {
            if (tail == null || tail.segmentCount() == 0) return tail != null && tail.hasTrailingSeparator() ? addTrailingSeparator() : this;
            var all = new List<string>(_segments);
            foreach (string s in tail.segments())
            {
                if (s == "..") { if (all.Count > 0 && all[all.Count - 1] != "..") all.RemoveAt(all.Count - 1); else if (!_absolute) all.Add(s); }
                else if (s != ".") all.Add(s);
            }
            return new Path(_device, all.ToArray(), _absolute, _unc, tail.hasTrailingSeparator());
        }

        public virtual int segmentCount() => _segments.Length;
        public virtual string[] segments() => (string[])_segments.Clone();
        public virtual java.io.File toFile() => new java.io.File(toOSString());

        public virtual string toOSString() => format(java.io.File.separatorChar);
        public virtual string toPortableString() => format(SEPARATOR);

        private string format(char separator)
        {
            var sb = new System.Text.StringBuilder();
            if (_device != null) sb.Append(_device);
            if (_absolute) sb.Append(separator);
            if (_unc) sb.Append(separator);
            sb.Append(string.Join(separator.ToString(), _segments));
            if (_trailing) sb.Append(separator);
            return sb.ToString();
        }

        public override string toString() => toPortableString();

        public override bool equals(object obj) =>
            obj is Path p && p._absolute == _absolute && p._unc == _unc && p._trailing == _trailing && p._device == _device && p._segments.SequenceEqual(_segments);

        public override int hashCode()
        {
            int h = _device == null ? 17 : _device.GetHashCode();
            foreach (string s in _segments) h = h * 31 + s.GetHashCode();
            return h;
        }
    }
}
