// Stand-in for org.eclipse.swt.dnd.DND (drag-and-drop constants and error helper).
namespace org.eclipse.swt.dnd
{
    public class DND : java.lang.Object
    {
        public const int CLIPBOARD = 1;
        public const int DROP_NONE = 0, DROP_COPY = 1, DROP_MOVE = 2, DROP_LINK = 4, DROP_DEFAULT = 16;
        public const int FEEDBACK_SELECT = 1,
            FEEDBACK_SCROLL = 8, FEEDBACK_EXPAND = 16;
        public const int ERROR_CANNOT_INIT_DRAG = 2000, ERROR_CANNOT_INIT_DROP = 2001, ERROR_CANNOT_SET_CLIPBOARD = 2002,
            ERROR_INVALID_DATA = 2003;
        public const string DROP_TARGET_KEY = "DropTarget", DRAG_SOURCE_KEY = "DragSource";
        internal const int DragEnd = 2000, DragSetData = 2001, DragEnter = 2002, DragLeave = 2003, DragOver = 2004,
            DragOperationChanged = 2005, Drop = 2006, DropAccept = 2007, DragStart = 2008;

        public static void error(int code) => error(code, 0);

        public static void error(int code, int hresult)
        {
            switch (code)
            {
                case ERROR_CANNOT_INIT_DRAG: throw new SWTError(code, "Cannot initialize Drag");
                case ERROR_CANNOT_INIT_DROP: throw new SWTError(code, "Cannot initialize Drop");
                case ERROR_CANNOT_SET_CLIPBOARD: throw new SWTError(code, "Cannot set data in clipboard");
                case ERROR_INVALID_DATA: throw new SWTException(code, "Data does not have correct format for type");
            }
            SWT.error(code);
        }
    }
}
