using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Daltedor.Harmony.Viral
{
    public static class ListViewSortIcon
    {
        private const int HDF_LEFT = 0x0000;
        private const int HDF_SORTDOWN = 0x0200;
        private const int HDF_SORTUP = 0x0400;
        private const int HDF_STRING = 0x4000;
        private const int HDI_FORMAT = 0x0004;
        private const int HDM_GETITEM = 0x120B;
        private const int HDM_SETITEM = 0x120C;
        private const int LVM_GETHEADER = 0x101F;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageITEM(IntPtr hHeader, int msg, IntPtr wParam, ref HDITEM lParam);

        public static void Set(ListView listView, int columnIndex, IconType type)
        {
            // The column header is a separate native control; its handle comes from the list view.
            IntPtr header = SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

            // Only the format field is requested, so just fmt is read and written back.
            var item = new HDITEM { mask = HDI_FORMAT };
            SendMessageITEM(header, HDM_GETITEM, (IntPtr)columnIndex, ref item);

            // Clears both arrow flags first so that None removes the arrow and switching never
            // leaves both set.
            item.fmt &= ~(HDF_SORTDOWN | HDF_SORTUP);
            if (type == IconType.Ascending)
            {
                item.fmt |= HDF_SORTUP;
            }
            if (type == IconType.Descending)
            {
                item.fmt |= HDF_SORTDOWN;
            }

            SendMessageITEM(header, HDM_SETITEM, (IntPtr)columnIndex, ref item);
        }

        /// <summary>
        /// Field order and types must match the native header item layout for marshalling by
        /// reference.
        /// </summary>
        public struct HDITEM
        {
            public int mask;
            public int cxy;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
        }

        public enum IconType
        {
            None = 0,
            Ascending = 1,
            Descending = 2
        }

        /// <summary>
        /// SortOrder has the same values as IconType.
        /// </summary>
        public static void SetSortIcon(this ListView listView, int columnIndex, SortOrder order)
        {
            Set(listView, columnIndex, (IconType)order);
        }
    }
}
