/*
 * Enumerates document groups on the ordinal enum base, with the static instances registering in
 * declaration order. Excel, PowerPoint and Word carry a common extension in Extension; every other
 * group gets an empty string. getExtensions builds a group's extension list by scanning all
 * DocumentType items, and CompareTo orders groups by name.
 */
using System;
using System.Collections.Generic;

namespace com.daltedor.utils
{
    /// <summary>
    /// DocumentGroup and extension logic
    /// </summary>
    [Serializable]
    public class DocumentGroup : BaseHarmonyEnum<DocumentGroup> ,IComparable 
    {
        #region Enum static members

        // Declare new instances of thie enum
        public static readonly DocumentGroup Excel = new DocumentGroup("Excel", "xls");
        public static readonly DocumentGroup Image = new DocumentGroup("Image");
        public static readonly DocumentGroup Mail = new DocumentGroup("Mail");
        public static readonly DocumentGroup Media = new DocumentGroup("Media");
        public static readonly DocumentGroup NoGroup = new DocumentGroup("NoGroup");
        public static readonly DocumentGroup OneNote = new DocumentGroup("One Note");
        public static readonly DocumentGroup Other = new DocumentGroup("Other");
        public static readonly DocumentGroup PDF = new DocumentGroup("PDF");
        public static readonly DocumentGroup PowerPoint = new DocumentGroup("Power Point", "ppt");
        public static readonly DocumentGroup Project = new DocumentGroup("Project");
        public static readonly DocumentGroup Visio = new DocumentGroup("Visio");
        public static readonly DocumentGroup Word = new DocumentGroup("Word", "doc");

        #endregion

        #region Members
        public string Extension;
        #endregion



        #region Constructors
        /// <summary>
        /// Public, so callers can add groups beyond the static ones. Each new group joins the
        /// shared item list and has an empty Extension.
        /// </summary>
        public DocumentGroup(string fileExtension) : this(fileExtension, string.Empty) { }

        private DocumentGroup(string fileExtension, string commonExtention)
            : base(fileExtension)
        {
            Extension = commonExtention;
        }

        #endregion
        /// <summary>
        /// extensions from the document type fitting to this group
        /// </summary>
        public String[] getExtensions()
        {
            List<String> lst = new List<string>();
            // Collects the Extension of each DocumentType whose Group is this very instance,
            // compared by reference.
            foreach( DocumentType docType in DocumentType.getAllItems())
                if ( docType.Group == this)
                    lst.Add( docType.Extension);
            // When no type matches, the group's name becomes the only entry; for example, a group
            // named "Visio" with no types yields { "Visio" }.
            if (lst.Count == 0)
                lst.Add( ToString() );

            return lst.ToArray();
        }

        #region  IComparable Members

        public int CompareTo(object obj)
        {
            // Orders by name using string.CompareTo, which is culture-sensitive. Any object that
            // is not a DocumentGroup, null included, returns 1 and so sorts before this group.
            return ( obj is DocumentGroup ) ? ToString().CompareTo((obj as DocumentGroup).ToString()) : 1;
        }

        #endregion
    }
}
