using System;
using System.Threading;
using Daltedor.Utils;

namespace Daltedor.Harmony.AddIn.Conversion
{
    /// <summary>
    /// Common part of the item's uploadables: the name given by RenameTo and a reference count;
    /// the uploadable is disposed when the last reference is released.
    /// </summary>
    public abstract class BaseUploadable : DisposableBase, IUploadable
    {
        private int _refCount = 1;
        private string _renamed;

        /// <summary>
        /// The name given by RenameTo, or null.
        /// </summary>
        public virtual string DisplayName
        {
            get { return _renamed; }
        }

        /// <summary>
        /// The name given by RenameTo, or null.
        /// </summary>
        public virtual string FileName
        {
            get { return _renamed; }
        }

        public abstract int Index { get; }
        public abstract string PathName { get; }
        public abstract int Position { get; }
        public abstract UploadableType Type { get; }

        public abstract void Delete();

        public void RenameTo(string renamed)
        {
            _renamed = renamed;
        }

        public int AddRef()
        {
            return Interlocked.Increment(ref _refCount);
        }

        public int Release()
        {
            int count = Interlocked.Decrement(ref _refCount);
            if (count == 0)
                Dispose();
            return count;
        }

        /// <summary>
        /// Two uploadables are the same when they are of the same type at the same index, e.g. the
        /// same attachment read twice.
        /// </summary>
        public bool Equals(IUploadable other)
        {
            return other != null && other.Type == Type && other.Index == Index;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IUploadable);
        }

        public override int GetHashCode()
        {
            return ((int)Type * 397) ^ Index;
        }
    }
}
