using System.ComponentModel;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Asks the window's listeners and widgets whether it may close. Any of them can set Cancel;
    /// InTaxonomy marks that a properties (taxonomy) check is already running.
    /// </summary>
    public class CloseArgs : CancelEventArgs
    {
        /// <summary>
        /// A plain close: uploads in progress are checked, nothing is completed yet.
        /// </summary>
        public CloseArgs()
            : this(true, false, TaxonomyContextType.Default)
        {
        }

        public CloseArgs(bool checkUploading, bool completed, TaxonomyContextType context)
        {
            CheckUploading = checkUploading;
            Completed = completed;
            Context = context;
        }

        /// <summary>
        /// Whether a running attachments upload should keep the window open.
        /// </summary>
        public bool CheckUploading { get; private set; }

        /// <summary>
        /// Whether the operation the check belongs to has already completed.
        /// </summary>
        public bool Completed { get; private set; }

        /// <summary>
        /// The taxonomy context the sidebar checks the properties in.
        /// </summary>
        public TaxonomyContextType Context { get; private set; }

        public bool InTaxonomy { get; set; }
    }
}
