using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint.calendar;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// The recurrence XML a calendar item sends to SharePoint for a repeating event.
    /// </summary>
    public class SharePointCalendarTests
    {
        private static string Xml(Dictionary<string, object> values)
        {
            var data = (RecurrentData)new RecurrenceStub(values).GetTransparentProxy();
            return new RecurrentDataFormatter(data).toXML().OuterXml;
        }

        [Fact]
        public void WeeklyEvent_WritesTheChosenDaysTheFrequencyAndTheInstanceLimit()
        {
            var xml = Xml(new Dictionary<string, object>
            {
                { "getPattern", RecurrencePattern.WEEKLY },
                { "getFirstDayOfWeek", DayOfWeek.Monday },
                { "getDaysInWeek", new[] { false, true, false, true, false, false, false } },
                { "getFrequencey", 2 },
                { "getStopMethod", StopRecurrentMethod.NUM_INSTANCES_LIMIT },
                { "getNumberOfInstances", 5 },
            });
            Assert.Equal("<recurrence><rule><firstDayOfWeek>mo</firstDayOfWeek><repeat>" +
                         "<weekly mo=\"TRUE\" we=\"TRUE\" weekFrequency=\"2\" /></repeat>" +
                         "<repeatInstances>5</repeatInstances></rule></recurrence>", xml);
        }

        [Fact]
        public void MonthlyEventOnTheLastWeekday_WritesTheDayKindAndTheEndInUtc()
        {
            var end = new DateTime(2024, 6, 30, 12, 0, 0, DateTimeKind.Utc);
            var xml = Xml(new Dictionary<string, object>
            {
                { "getPattern", RecurrencePattern.MONTHLY },
                { "getFirstDayOfWeek", DayOfWeek.Sunday },
                { "getDaysInWeek", new bool[7] },
                { "isOnWeekDays", true },
                { "getNthPattern", DayIndexPattern.last },
                { "getFrequencey", 1 },
                { "getStopMethod", StopRecurrentMethod.END_TIME },
                { "getEndDate", end },
            });
            Assert.Equal("<recurrence><rule><firstDayOfWeek>su</firstDayOfWeek><repeat>" +
                         "<monthlyByDay weekday=\"TRUE\" weekdayOfMonth=\"last\" monthFrequency=\"1\" /></repeat>" +
                         "<windowEnd>2024-06-30T12:00:00Z</windowEnd></rule></recurrence>", xml);
        }

        /// <summary>
        /// Recurrence data answering from a table of method results; others return a default.
        /// </summary>
        private sealed class RecurrenceStub : RealProxy, IRemotingTypeInfo
        {
            private readonly Dictionary<string, object> _values;

            public RecurrenceStub(Dictionary<string, object> values) : base(typeof(RecurrentData))
            {
                _values = values;
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsAssignableFrom(typeof(RecurrentData));
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object result;
                if (!_values.TryGetValue(call.MethodName, out result))
                    result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
