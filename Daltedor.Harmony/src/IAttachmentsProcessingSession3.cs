/*
 * Third session level: adds building a location from a serialized string without passing services,
 * a forced-save flag, the source of the chosen location, and more UI flags.
 */
namespace Daltedor.Harmony
{
    /// <summary>
    /// Unknown is 0, so a session that never sets LocationSource reports Unknown.
    /// </summary>
    public enum LocationSource
    {
        Unknown,
        Item,
        UI
    }

    public interface IAttachmentsProcessingSession3 : IAttachmentsProcessingSession2 , IAttachmentsProcessingSession
	{
		ILocation	CreateLocation(string serializedLocation);
		bool SaveMessageForcefully { get; set; }
        LocationSource LocationSource { get; set; }
		bool	IsAddNewVersionReadOnly { get; }
		bool	SkipIcons { get; }
		bool	OpenApplicationPageAfterSave { get; set; }
		string	RenameUploadableMsg { get; set; }
	}
}
