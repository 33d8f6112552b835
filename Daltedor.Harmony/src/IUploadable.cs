/*
 * Describes one uploadable by names, path, index, position and kind, with delete and rename
 * operations. UploadableType is unnumbered: Attachment is 0, Msg 1 and Rule 2.
 */
using Daltedor.Native;
using System;

namespace Daltedor.Harmony
{
    public enum UploadableType
    {
        Attachment,
        Msg,
        Rule,

    }

    public interface IUploadable : IEquatable<IUploadable>, IObjectWithRefCount
    {
        String DisplayName { get; }
        String FileName { get; }
        int Index { get;}
        String PathName { get; }
        int Position { get; }
        UploadableType Type { get; }
        void Delete();
        void RenameTo(String renamed);
    }
}
