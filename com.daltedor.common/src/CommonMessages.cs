/*
 * Holds localized message strings as public static fields that are filled in when the class is
 * first used. The static constructor passes the bundle name and this class to Eclipse NLS, which
 * sets each field from the bundle entry whose key matches the field name. Renaming a field
 * therefore means renaming its key in the bundle too. Callers read the fields directly, and the
 * private constructor blocks instances.
 */
using System.Runtime.CompilerServices;
using org.eclipse.osgi.util;

namespace com.daltedor.common
{
    public class CommonMessages : NLS
    {
        /// <summary>
        /// This is the base name of the properties bundle that NLS loads the field values from.
        /// </summary>
        private const string BUNDLE_NAME = @"com.daltedor.common.common";
        /// <summary>
        /// Each field name is also its key in the bundle, so a field with no matching key gets no
        /// value from the bundle.
        /// </summary>
        public static string AddCloudNotSupported;
        public static string BadMethod;
        public static string BadRequest;
        public static string Bytes;
        public static string KiloBytes;
        public static string GeneralHttpError;
        public static string GigaBytes;
        public static string MegaBytes;
        public static string FolderUploadNotAllowed;
        public static string Forbidden;
        public static string UnexpectedError;
        public static string UnknownHost;
        public static string JavaExceptionOccurred;
        public static string JTextUtil_None;
        public static string CouldntFindResource;
        public static string Conflict;
        public static string ConnectionFailed;
        public static string MoreDetails;
        public static string NotFound;
        public static string ProxyAuthRequired;
        public static string Unauthorized;
        public static string CanceledByUser;
        public static string ClientTimeout;
        public static string OkToAll;
        public static string Continue;
        public static string SkipAll;
        public static string Send;
        public static string OpenNoApplication;
        public static string Copy;
        public static string ServerError;
        public static string EmptyValue;
        public static string UserPasswordDialogTitle;
        public static string UserPasswordDialogLabel;
        public static string UserPasswordDialogUsername;
        public static string UserPasswordDialogPassword;

        public static string MSGraphDialogTitle;

        // Tags
        public static string TagLabelPressDelete;

        public static string UserMismatcRetryhDialogText;

        /// <summary>
        /// Empty; calling it only forces the static constructor, and so the loading of every
        /// message field, to have run first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void staticInit()
        {
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 71, 242, 56 })]
        static CommonMessages()
        {
            NLS.__n3f1040d18b54b1c2cd1e4b5e();
            // Fills the public static string fields declared above in one pass. The static
            // constructor finishes before any field is read.
            NLS.initializeMessages(com.daltedor.common.CommonMessages.BUNDLE_NAME,
                (java.lang.Class) ikvm.@internal.ClassLiteral<com.daltedor.common.CommonMessages>.Value);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(8)]
        private CommonMessages()
        {
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 105, 39 })]
        public static string[] FakeMessages()
        {
            // Builds a new one-element array on each call, holding the value UnexpectedError has
            // at that moment.
            return new string[]
            {
                UnexpectedError
            };
        }
    }
}
