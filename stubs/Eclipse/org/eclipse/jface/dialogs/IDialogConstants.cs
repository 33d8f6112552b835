// Stand-in for org.eclipse.jface.dialogs.IDialogConstants (JFace): ids and labels of the standard dialog buttons

namespace org.eclipse.jface.dialogs
{
    public interface IDialogConstants
    {
        public const int OK_ID = 0;
        public const int CANCEL_ID = 1;

        public const string OK_LABEL = "OK";
        public const string CANCEL_LABEL = "Cancel";
        public const string YES_LABEL = "&Yes";
        public const string NO_LABEL = "&No";
        public const string YES_TO_ALL_LABEL = "Yes to &All";
        public const string SKIP_LABEL = "&Skip";
        public const string BACK_LABEL = "< &Back";
        public const string CLOSE_LABEL = "&Close";

        public const int VERTICAL_MARGIN = 7;
        public const int VERTICAL_SPACING = 4;
        public const int HORIZONTAL_MARGIN = 7;
        public const int HORIZONTAL_SPACING = 4;
        public const int BUTTON_WIDTH = 61;
        public const int MINIMUM_MESSAGE_AREA_WIDTH = 300;

        /// <summary>The constants as IKVM shows interface fields to .NET code.</summary>
        public static class __Fields
        {
            public const string CANCEL_LABEL = IDialogConstants.CANCEL_LABEL;
        }
    }
}
