namespace Daltedor.Harmony
{
    /// <summary>
    /// validator for links
    /// </summary>
    public interface ILinkValidatorManager
    {
        /// <summary>
        /// add new validator
        /// </summary>
        /// <param name="validator">validator to add</param>
       void AddValidator(ILinkValidator validator);
       /// <summary>
       /// remove validator from list
       /// </summary>
       /// <param name="validator">validator to remove</param>
       /// <returns>yes or no</returns>
       bool RemoveValidator(ILinkValidator validator);
       /// <summary>
       /// check if link is valid
       /// </summary>
       /// <param name="link">link to check</param>
       /// <returns>Yes or no</returns>
       bool IsLinkValid(string link);

    }
}
