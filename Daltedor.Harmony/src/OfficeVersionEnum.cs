/*
 * NotValidOffice is 0, the default; each later member is one higher, so Office2016OrLater is 4.
 */
namespace Daltedor.Harmony
{
    public enum OfficeVersionEnum
    {
        NotValidOffice,
        Office2007,
        Office2010,
        Office2013,
        Office2016OrLater,

    }
}
