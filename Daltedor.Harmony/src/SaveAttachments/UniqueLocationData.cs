namespace Daltedor.Harmony.SaveAttachments
{
    /// <summary>
    /// A location offered in the save-message menu, with the uid that names its menu button.
    /// </summary>
    public class UniqueLocationData
    {
        public UniqueLocationData(string uid, ILocation location)
        {
            Uid = uid;
            Location = location;
        }

        public string Uid { get; private set; }
        public ILocation Location { get; private set; }
    }
}
