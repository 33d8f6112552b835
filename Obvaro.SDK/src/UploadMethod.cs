/*
 * Defines a closed set of nine named upload methods as static instances of a BaseHarmonyEnum
 * subclass. The private constructor means no other values can be created, and parse maps a name
 * back to one of these instances.
 */
using com.daltedor.utils;

namespace Obvaro.SDK
{
    public sealed class UploadMethod : BaseHarmonyEnum<UploadMethod>
    {
        public static readonly UploadMethod DragMoveWithObvaro = new UploadMethod("DragMoveWithObvaro");
        public static readonly UploadMethod DragDropFolder = new UploadMethod("DragDropFolder"); 
        public static readonly UploadMethod DragDrop = new UploadMethod("DragDrop");
        public static readonly UploadMethod DragDropToChannel = new UploadMethod("DragDropToChannel");
        public static readonly UploadMethod CopyPaste = new UploadMethod("CopyPaste");
        public static readonly UploadMethod SideBarUpload = new UploadMethod("SideBarUpload");
        public static readonly UploadMethod Ribbon = new UploadMethod("Ribbon");
        public static readonly UploadMethod Collage = new UploadMethod("Collage");
        public static readonly UploadMethod OutlookDropFolder = new UploadMethod("OutlookDropFolder");

        public static UploadMethod parse(string name)
        {
            // Whenever FromString yields null, parse falls back to DragDropFolder, so the result
            // is never null.
            return FromString(name) ?? DragDropFolder;
        }

        private UploadMethod(string name)
            : base(name)
        {
        }
    }
}
