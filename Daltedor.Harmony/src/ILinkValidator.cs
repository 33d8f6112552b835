namespace Daltedor.Harmony
{
    /// <summary>
    /// Interface for link validation
    /// </summary>
    public interface ILinkValidator
    {
        /// <summary>
        /// check if link is valid link
        /// </summary>
        /// <param name="link">link to check</param>
        /// <returns>yes or no</returns>
        bool LinkValid(string link);
    }
}
