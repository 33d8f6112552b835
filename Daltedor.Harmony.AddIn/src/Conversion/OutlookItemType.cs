/*
 * Kinds of Outlook item, with fixed numeric values for email, appointment and meeting.
 */
using com.daltedor.configurations;
using com.daltedor.utils;

using log4net;
using Daltedor.Utils;


namespace Daltedor.Harmony.AddIn.Conversion
{
	public enum OutlookItemType
	{
		Email = 0,
		Appointment = 1,
		Meeting = 2
	}
}
