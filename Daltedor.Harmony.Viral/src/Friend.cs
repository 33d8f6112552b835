/*
 * Holds a contact's name, email address and an integer count, and formats them as a single display
 * line.
 */
namespace Daltedor.Harmony.Viral
{
    public class Friend
    {
        #region Properties

        public int Count
        {
            get;
            set;
        }
        public string Email
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        #endregion

        #region Methods

        #region ToString

        public override string ToString()
        {
            // Null Name or Email formats as empty text; Name N, Email E and Count 2 give "N <E>,
            // (2)".
            return string.Format("{0} <{1}>, ({2})", Name, Email, Count);
        }
        #endregion

        #endregion
    }
}
