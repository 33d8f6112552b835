// Stand-in for org.eclipse.swt.SWT (the SWT toolkit's constants and error helper).
namespace org.eclipse.swt
{
    public class SWT : java.lang.Object
    {
        // events
        public const int None = 0, KeyDown = 1, KeyUp = 2, MouseDown = 3, MouseUp = 4, MouseMove = 5, MouseEnter = 6,
            MouseExit = 7, MouseDoubleClick = 8, Paint = 9, Move = 10, Resize = 11, Dispose = 12, Selection = 13,
            DefaultSelection = 14, FocusIn = 15, FocusOut = 16, Expand = 17, Collapse = 18, Iconify = 19, Deiconify = 20,
            Close = 21, Show = 22, Hide = 23, Modify = 24, Verify = 25, Activate = 26, Deactivate = 27, Help = 28,
            DragDetect = 29, Arm = 30, Traverse = 31, MouseHover = 32, MenuDetect = 35, MouseWheel = 37,
            Settings = 39, EraseItem = 40, PaintItem = 42;
        // styles
        public const int NONE = 0, NULL = 0, DEFAULT = -1, BAR = 1 << 1, DROP_DOWN = 1 << 2, POP_UP = 1 << 3,
            SEPARATOR = 1 << 1, TOGGLE = 1 << 1, ARROW = 1 << 2, PUSH = 1 << 3, RADIO = 1 << 4, CHECK = 1 << 5,
            CASCADE = 1 << 6, MULTI = 1 << 1, SINGLE = 1 << 2, READ_ONLY = 1 << 3, WRAP = 1 << 6, SEARCH = 1 << 7,
            SIMPLE = 1 << 6, PASSWORD = 1 << 22, SHADOW_IN = 1 << 2, SHADOW_OUT = 1 << 3, SHADOW_ETCHED_IN = 1 << 4,
            SHADOW_ETCHED_OUT = 1 << 6, SHADOW_NONE = 1 << 5, TOOL = 1 << 2, NO_TRIM = 1 << 3,
            RESIZE = 1 << 4, TITLE = 1 << 5, CLOSE = 1 << 6, MIN = 1 << 7, MAX = 1 << 10,
            H_SCROLL = 1 << 8, V_SCROLL = 1 << 9, BORDER = 1 << 11,
            ON_TOP = 1 << 14, SHEET = 1 << 28, SHELL_TRIM = CLOSE | TITLE | MIN | MAX | RESIZE,
            DIALOG_TRIM = TITLE | CLOSE | BORDER, PRIMARY_MODAL = 1 << 15, APPLICATION_MODAL = 1 << 16,
            SYSTEM_MODAL = 1 << 17, FULL_SELECTION = 1 << 16, FLAT = 1 << 23,
            NO_FOCUS = 1 << 19,
            LEFT_TO_RIGHT = 1 << 25, RIGHT_TO_LEFT = 1 << 26,
            UP = 1 << 7, TOP = UP, DOWN = 1 << 10, BOTTOM = DOWN, LEAD = 1 << 14, LEFT = LEAD, TRAIL = 1 << 17,
            RIGHT = TRAIL, CENTER = 1 << 24, HORIZONTAL = 1 << 8, VERTICAL = 1 << 9,
            BEGINNING = 1, FILL = 4, HOME = 1 << 24 | 7, END = 1 << 24 | 8;
        public const int ALL = 1;
        public const int INHERIT_NONE = 0, INHERIT_DEFAULT = 1, INHERIT_FORCE = 2;
        // message box icons and buttons
        public const int ICON_ERROR = 1, ICON_INFORMATION = 1 << 1, ICON_QUESTION = 1 << 2, ICON_WARNING = 1 << 3,
            ICON_WORKING = 1 << 4, YES = 1 << 6, NO = 1 << 7,
            OPEN = 1 << 12, SAVE = 1 << 13;
        // keys
        public const int KEYCODE_BIT = 1 << 24;
        public const int ARROW_UP = KEYCODE_BIT + 1, ARROW_DOWN = KEYCODE_BIT + 2, ARROW_LEFT = KEYCODE_BIT + 3,
            ARROW_RIGHT = KEYCODE_BIT + 4, PAGE_UP = KEYCODE_BIT + 5, PAGE_DOWN = KEYCODE_BIT + 6,
            INSERT = KEYCODE_BIT + 9, F1 = KEYCODE_BIT + 10, F2 = KEYCODE_BIT + 11, F3 = KEYCODE_BIT + 12,
            F4 = KEYCODE_BIT + 13, F5 = KEYCODE_BIT + 14, F6 = KEYCODE_BIT + 15, F7 = KEYCODE_BIT + 16,
            F8 = KEYCODE_BIT + 17, F9 = KEYCODE_BIT + 18, F10 = KEYCODE_BIT + 19, F11 = KEYCODE_BIT + 20,
            F12 = KEYCODE_BIT + 21, F13 = KEYCODE_BIT + 22, F14 = KEYCODE_BIT + 23, F15 = KEYCODE_BIT + 24,
            KEYPAD_MULTIPLY = KEYCODE_BIT + 42, KEYPAD_ADD = KEYCODE_BIT + 43, KEYPAD_SUBTRACT = KEYCODE_BIT + 45,
            KEYPAD_DECIMAL = KEYCODE_BIT + 46, KEYPAD_DIVIDE = KEYCODE_BIT + 47, KEYPAD_0 = KEYCODE_BIT + 48,
            KEYPAD_1 = KEYCODE_BIT + 49, KEYPAD_2 = KEYCODE_BIT + 50, KEYPAD_3 = KEYCODE_BIT + 51,
            KEYPAD_4 = KEYCODE_BIT + 52, KEYPAD_5 = KEYCODE_BIT + 53, KEYPAD_6 = KEYCODE_BIT + 54,
            KEYPAD_7 = KEYCODE_BIT + 55, KEYPAD_8 = KEYCODE_BIT + 56, KEYPAD_9 = KEYCODE_BIT + 57,
            KEYPAD_CR = KEYCODE_BIT + 80,
            CAPS_LOCK = KEYCODE_BIT + 82, NUM_LOCK = KEYCODE_BIT + 83, SCROLL_LOCK = KEYCODE_BIT + 84,
            PAUSE = KEYCODE_BIT + 85, BREAK = KEYCODE_BIT + 86, PRINT_SCREEN = KEYCODE_BIT + 87;
        public const char BS = '\b', CR = '\r', DEL = (char)0x7F, ESC = (char)0x1B, LF = '\n', TAB = '\t';
        public const int ALT = 1 << 16, SHIFT = 1 << 17, CTRL = 1 << 18, CONTROL = CTRL, COMMAND = 1 << 22,
            MODIFIER_MASK = ALT | SHIFT | CTRL | COMMAND,
            MOD1 = CTRL;
        public const int TRAVERSE_NONE = 0, TRAVERSE_ESCAPE = 1 << 1, TRAVERSE_RETURN = 1 << 2,
            TRAVERSE_TAB_PREVIOUS = 1 << 3, TRAVERSE_TAB_NEXT = 1 << 4, TRAVERSE_ARROW_PREVIOUS = 1 << 5,
            TRAVERSE_ARROW_NEXT = 1 << 6, TRAVERSE_MNEMONIC = 1 << 7, TRAVERSE_PAGE_PREVIOUS = 1 << 8,
            TRAVERSE_PAGE_NEXT = 1 << 9;
        // colours, cursors, fonts, images, drawing
        public const int COLOR_WHITE = 1, COLOR_BLACK = 2, COLOR_RED = 3, COLOR_DARK_RED = 4, COLOR_GREEN = 5,
            COLOR_DARK_GREEN = 6, COLOR_YELLOW = 7, COLOR_DARK_YELLOW = 8, COLOR_BLUE = 9, COLOR_DARK_BLUE = 10,
            COLOR_MAGENTA = 11, COLOR_DARK_MAGENTA = 12, COLOR_CYAN = 13, COLOR_DARK_CYAN = 14, COLOR_GRAY = 15,
            COLOR_DARK_GRAY = 16, COLOR_WIDGET_DARK_SHADOW = 17, COLOR_WIDGET_NORMAL_SHADOW = 18,
            COLOR_WIDGET_LIGHT_SHADOW = 19, COLOR_WIDGET_HIGHLIGHT_SHADOW = 20, COLOR_WIDGET_FOREGROUND = 21,
            COLOR_WIDGET_BACKGROUND = 22, COLOR_WIDGET_BORDER = 23, COLOR_LIST_FOREGROUND = 24,
            COLOR_LIST_BACKGROUND = 25, COLOR_LIST_SELECTION = 26, COLOR_LIST_SELECTION_TEXT = 27,
            COLOR_INFO_FOREGROUND = 28, COLOR_INFO_BACKGROUND = 29,
            COLOR_TITLE_BACKGROUND = 31, COLOR_TITLE_BACKGROUND_GRADIENT = 32, COLOR_TITLE_INACTIVE_FOREGROUND = 33,
            COLOR_TITLE_INACTIVE_BACKGROUND = 34, COLOR_TITLE_INACTIVE_BACKGROUND_GRADIENT = 35,
            COLOR_LINK_FOREGROUND = 36;
        public const int CURSOR_ARROW = 0, CURSOR_WAIT = 1, CURSOR_APPSTARTING = 3,
            CURSOR_HAND = 21;
        public const int NORMAL = 0, BOLD = 1, ITALIC = 2,
            IMAGE_UNDEFINED = -1, IMAGE_BMP = 0, IMAGE_BMP_RLE = 1, IMAGE_GIF = 2, IMAGE_ICO = 3,
            IMAGE_JPEG = 4, IMAGE_PNG = 5, IMAGE_TIFF = 6, IMAGE_COPY = 0, IMAGE_DISABLE = 1, IMAGE_GRAY = 2,
            DRAW_TRANSPARENT = 1, DRAW_DELIMITER = 1 << 1, DRAW_TAB = 1 << 2, DRAW_MNEMONIC = 1 << 3,
            TRANSPARENCY_NONE = 0, TRANSPARENCY_ALPHA = 1, TRANSPARENCY_MASK = 2,
            TRANSPARENCY_PIXEL = 4, BITMAP = 0,
            LINE_SOLID = 1;
        // errors
        public const int ERROR_NO_HANDLES = 2,
            ERROR_NULL_ARGUMENT = 4, ERROR_INVALID_ARGUMENT = 5, ERROR_INVALID_RANGE = 6, ERROR_CANNOT_BE_ZERO = 7,
            ERROR_NOT_IMPLEMENTED = 20, ERROR_THREAD_INVALID_ACCESS = 22,
            ERROR_WIDGET_DISPOSED = 24, ERROR_INVALID_SUBCLASS = 43, ERROR_GRAPHIC_DISPOSED = 44,
            ERROR_DEVICE_DISPOSED = 45, ERROR_FAILED_EXEC = 46, ERROR_IO = 39, ERROR_INVALID_IMAGE = 40,
            ERROR_UNSUPPORTED_FORMAT = 42, ERROR_FAILED_LOAD_LIBRARY = 48, ERROR_MENU_NOT_POP_UP = 27,
            ERROR_MENU_NOT_DROP_DOWN = 21, ERROR_MENU_NOT_BAR = 33, ERROR_MENUITEM_NOT_CASCADE = 26, ERROR_INVALID_PARENT = 32;

        internal static string findErrorText(int code)
        {
            switch (code)
            {
                case ERROR_NULL_ARGUMENT: return "Argument cannot be null";
                case ERROR_INVALID_ARGUMENT: return "Argument not valid";
                case ERROR_INVALID_RANGE: return "Index out of bounds";
                case ERROR_THREAD_INVALID_ACCESS: return "Invalid thread access";
                case ERROR_WIDGET_DISPOSED: return "Widget is disposed";
                case ERROR_GRAPHIC_DISPOSED: return "Graphic is disposed";
                case ERROR_DEVICE_DISPOSED: return "Device is disposed";
                case ERROR_FAILED_EXEC: return "Failed to execute runnable";
                case ERROR_IO: return "i/o error";
                case ERROR_INVALID_IMAGE: return "Invalid image";
                case ERROR_UNSUPPORTED_FORMAT: return "Unsupported or unrecognized format";
                case ERROR_NO_HANDLES: return "No more handles";
                default: return "Unspecified error";
            }
        }

        public static void error(int code) => error(code, null);

        public static void error(int code, System.Exception throwable) => error(code, throwable, null);

        /// <summary>Throws the SWTException (recoverable codes) or SWTError the code stands for.</summary>
        public static void error(int code, System.Exception throwable, string detail)
        {
            if (throwable is SWTError err) throw err;
            if (throwable is SWTException ex) throw ex;
            string message = findErrorText(code) + (detail == null ? "" : " " + detail);
            switch (code)
            {
                case ERROR_NULL_ARGUMENT: throw new java.lang.IllegalArgumentException(message);
                case ERROR_INVALID_ARGUMENT: case ERROR_INVALID_RANGE: case ERROR_CANNOT_BE_ZERO: case ERROR_MENU_NOT_POP_UP:
                case ERROR_MENU_NOT_DROP_DOWN: case ERROR_MENU_NOT_BAR: case ERROR_MENUITEM_NOT_CASCADE: case ERROR_INVALID_PARENT:
                    throw new java.lang.IllegalArgumentException(message);
                case ERROR_THREAD_INVALID_ACCESS: case ERROR_WIDGET_DISPOSED: case ERROR_GRAPHIC_DISPOSED:
                case ERROR_DEVICE_DISPOSED: case ERROR_FAILED_EXEC: case ERROR_IO: case ERROR_INVALID_IMAGE:
                case ERROR_UNSUPPORTED_FORMAT: case ERROR_INVALID_SUBCLASS: case ERROR_FAILED_LOAD_LIBRARY:
                case ERROR_NOT_IMPLEMENTED:
                    throw new SWTException(code, message, throwable);
            }
            throw new SWTError(code, message) { throwable = throwable };
        }
    }
}
