/*
 * Holds string constants naming preview types; each item value is the Prefix text followed by an
 * underscore and a suffix. The class has only constants and no logic.
 */
using System;



namespace com.daltedor.utils
{
    [Serializable]
    public class PreviewType
    {
        /// <summary>
        /// The same text as the name of ShellExecuter.Preview.
        /// </summary>
        public const String Prefix = "previewtype";
        // named enum items
        public const string Word = "previewtype_word";
        public const string Excel = "previewtype_excel";
        public const string Ppt = "previewtype_ppt";
        public const string Mail = "previewtype_mail";
        public const string Media = "previewtype_media";
        public const string Beldadex = "previewtype_beldadex_etm";
        public const string NotSupported = "previewtype_notsupported";
        public const string Image = "previewtype_image";
        public const string Pdf = "previewtype_pdf";
        public const string Simple = "previewtype_simple";
        public const string Url = "previewtype_url";
    }
}
