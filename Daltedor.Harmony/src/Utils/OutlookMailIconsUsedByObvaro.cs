/*
 * Each member has an explicit value, so reordering the members never changes the integer a member
 * casts to.
 */
namespace Daltedor.Harmony.Utils
{
    public enum OutlookMailIconsUsedByObvaro
    {
        DeclareRecord = 272,
        DeclareRecordReply = 275,
        DeclareRecordFwd = 277,
        OutlookRulesInfo = 324,
        OutlookRulesError = 325,
        SaveItem = 514,

    }
}
