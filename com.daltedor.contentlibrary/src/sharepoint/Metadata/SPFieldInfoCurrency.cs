/*
 * A number field that formats values as currency for a locale id fixed at construction. The
 * constructor starts from the current culture's LCID and replaces it with the LCID of the site's
 * "site.Language" culture when that setting exists. It then passes the result as the fallback when
 * reading the row's LCID column. getFormatInfo builds a currency-aware NumberFormatInfo from that
 * id, and the base class uses it when parsing input.
 */
using System.Data;
using System.Globalization;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class SPFieldInfoCurrency : SPFieldInfoNumber, CurrencyFieldDefinition
{
	private readonly int _lcid;
	public SPFieldInfoCurrency(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType) : base(tbl, row, library, contentType)
	{
		int iLCID = CultureInfo.CurrentCulture.LCID;
		string lang = ((ContentNode) _library).getSite().getString("site.Language");
		if (lang != null) {
			CultureInfo cul = CultureInfo.GetCultureInfo(lang);
			if (cul != null) {
				iLCID = cul.LCID;
			}
		}
		// The site or current-culture LCID is used only when GetIntValue falls back to its
		// default.
		_lcid = GetIntValue(row, tbl.LCIDColumn, iLCID);
	}

    protected override NumberFormatInfo getFormatInfo() 
    {
        return com.daltedor.utils.Utils.createWithNewCurrency(getLCID());
    }

    public int getLCID()
    {
        return _lcid;
    }
}

}
