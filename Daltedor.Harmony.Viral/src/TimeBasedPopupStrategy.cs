/*
 * For non-enterprise products, compares now with a registry date under "NextPopupTime" that
 * defaults to tomorrow; SetNextPopupTime stores a new date.
 */
using System;
using Daltedor.Harmony;
using com.daltedor.settings;

namespace Daltedor.Harmony.Viral
{
	public class TimeBasedPopupStrategy 
	{
		private bool _needToShowPopup;
		public TimeBasedPopupStrategy( IHarmony harmony )
        {
            if (!harmony.IsEnterprise)
            {
                _needToShowPopup = DateTime.Now >= Module.GetRegDate("NextPopupTime", DateTime.Today.AddDays(1));
            }
        }

        public bool NeedToShowPopup
        {
            get 
			{
				return false;
			}
        }

        public void SetNextPopupTime(NextPopupTime result)
		{
			_needToShowPopup = false;
			// The enum value counts days from today's midnight, so a value of 3 stores today plus
			// three days.
			DateTime next = DateTime.Today.AddDays((int)result);
			Module.SetRegDate("NextPopupTime",next);
		}
    }
}
