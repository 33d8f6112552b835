/*
 * Extension methods that send named property reads, writes and removals on an Outlook item to its
 * PropertyAccessor through MailUtils; the untyped GetProperty reads the value as a string.
 */
using Daltedor.Harmony.Utils;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony
{
    public static class IOutlookItemExt
    {
        public static string GetProperty(this IOutlookItem item, string prop)
        {
            return item.GetProperty<string>(prop);
        }

        public static T GetProperty<T>(this IOutlookItem item, string prop)
        {
            return MailUtils.GetProperty<T>(item.PropertyAccessor, prop);
        }

        public static void RemoveProperty(this IOutlookItem item, string prop)
        {
            MailUtils.RemoveProperty(item.PropertyAccessor, prop);
        }

        public static void SetProperty(this IOutlookItem item, string prop, object val)
        {
            // A null value removes the property instead of writing it, so null never reaches
            // MailUtils.SetProperty.
            if (val == null)
                item.RemoveProperty(prop);
            else
                MailUtils.SetProperty(item.PropertyAccessor, prop, val);
        }
    }
}
