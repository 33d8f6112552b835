namespace Daltedor.Harmony
{
    /// <summary>
    /// NotValidOffice is first, so an unset value reads as invalid rather than as a real version.
    /// </summary>
    public enum OfficeVersionEnum
    {
        NotValidOffice,
        Office2007,
        Office2010,
        Office2013,
        Office2016OrLater,

        // Other names the callers use.
        Office2K7 = Office2007,
        Office_2007 = Office2007,
        Office2K10 = Office2010,
        Office_2010 = Office2010,
        Office2K13 = Office2013,
        Office_2013 = Office2013,
        Office2K16 = Office2016OrLater,
        Office_365 = Office2016OrLater
    }
}
