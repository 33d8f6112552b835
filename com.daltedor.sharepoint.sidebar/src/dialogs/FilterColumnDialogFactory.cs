/*
 * Chooses the filter dialog for a table column: a slider for date-time columns, a choices dialog
 * otherwise, each given the same arguments.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    using com.daltedor.sharepoint.view;
    using org.eclipse.jface.viewers;
    using org.eclipse.swt.widgets;

    public class FilterColumnDialogFactory : java.lang.Object
    {
        public static FilterColumnDialog getDialog(Shell shell, TableVisibleColumn tc, java.util.Set data, ViewerFilter currentFilter, bool showEmptyValue)
        {
            bool flag = showEmptyValue;
            // A null column skips the date-time check and gets the choices dialog.
            return (tc != null && tc.isDateTimeColumn()) ? (FilterColumnDialog)new FilterColumnDialogSlider(shell, tc, data, currentFilter, flag) : new FilterColumnDialogChoices(shell, tc, data, currentFilter, flag);
        }
    }
}
