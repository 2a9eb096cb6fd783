/*
 * Tests the Helpdesk REST converters that turn incoming JSON or request models into domain values.
 * Two JSON converters read a condition's "type" and pick the class the rest of the object is read
 * into. The work-hours converter turns a named day and two times into a WeekDayWorkHours; the
 * tests show how it treats day names, whole days and fractions of a second, and spans that are
 * empty or backwards.
 */
using System;
using Newtonsoft.Json;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestApi.Serialization.ServiceLevelAgreement;
using Tallarel.Helpdesk.RestApi.Serialization.UserTicketVisibility;
using Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Incoming Helpdesk REST models: the JSON converters that pick a condition's class by its
    /// "type", and the converter that checks a day's working hours for a service-level calendar.
    /// </summary>
    public class RestModelConverterTests
    {
        [Fact]
        public void MetricCondition_TicketSourceTakesOneSource_OtherTypesAList()
        {
            // The converter is passed to DeserializeObject, so it decides the concrete
            // NewMetricCondition class from "type".
            var converter = new JsonMetricConditionConverter();

            var source = JsonConvert.DeserializeObject<NewMetricCondition>("{\"type\":\"TicketSource\",\"argument\":\"Mail\"}", converter);
            var category = JsonConvert.DeserializeObject<NewMetricCondition>("{\"type\":\"TicketCategory\",\"argument\":[\"a\"]}", converter);

            // A TicketSource condition reads its argument as one string naming a TicketSource
            // value, while a TicketCategory condition takes an array and becomes a
            // NewMultipleCondition.
            Assert.Equal(TicketSource.Mail, Assert.IsType<NewSourceCondition>(source).Argument);
            Assert.IsType<NewMultipleCondition>(category);
        }

        [Fact]
        public void VisibilityCondition_IsChosenByType_AndAnUnknownTypeIsRefused()
        {
            var converter = new UserTicketVisibilityConditionConverter();

            Assert.IsType<UserCategoriesVisibilityCondition>(
                JsonConvert.DeserializeObject<UserTicketVisibilityCondition>("{\"type\":\"Category\"}", converter));
            Assert.IsType<UserGroupVisibilityCondition>(
                JsonConvert.DeserializeObject<UserTicketVisibilityCondition>("{\"type\":\"RequesterUserGroup\"}", converter));
            // Type names match case-sensitively here: "category" is refused with
            // NotSupportedException, although "Category" is accepted above.
            Assert.Throws<System.NotSupportedException>(() =>
                JsonConvert.DeserializeObject<UserTicketVisibilityCondition>("{\"type\":\"category\"}", converter));
        }

        [Fact]
        public void WorkHours_TakeTheDayByName_AndDropDaysAndFractions()
        {
            // Start parses to 1 day, 8 hours and half a second. The expected start of exactly 8
            // hours shows that the whole day and the fractional second are dropped. The lower-case
            // "monday" is still read as Monday.
            var hours = new WeekDayWorkHoursConverter(new SlaConfig()).Convert(new NewWeekDayWorkHours
            {
                DayOfWeek = "monday", Start = TimeSpan.Parse("1.08:00:00.500"), End = TimeSpan.Parse("16:30")
            });

            var expected = new WeekDayWorkHours(DayOfWeek.Monday, TimeSpan.FromHours(8), TimeSpan.Parse("16:30"));
            Assert.Equal(expected.DayOfStart, hours.DayOfStart);
            Assert.Equal(expected.Start, hours.Start);
            Assert.Equal(expected.End, hours.End);
        }

        /// <summary>
        /// The three refusals are a name that is no weekday, a zero-length span (08:00 to 08:00)
        /// and an end before the start (16:00 to 08:00).
        /// </summary>
        [Theory]
        [InlineData("Someday", "08:00", "16:00")]
        [InlineData("Monday", "08:00", "08:00")]
        [InlineData("Monday", "16:00", "08:00")]
        public void WorkHours_WithoutADayOrAPositiveSpan_AreRefused(string day, string start, string end)
        {
            var converter = new WeekDayWorkHoursConverter(new SlaConfig());

            Assert.ThrowsAny<ArgumentExceptions>(() => converter.Convert(new NewWeekDayWorkHours
            {
                DayOfWeek = day, Start = TimeSpan.Parse(start), End = TimeSpan.Parse(end)
            }));
        }

        /// <summary>
        /// These are the limits WeekDayWorkHoursConverter is built with. The spans tested here are
        /// at most eight and a half hours, well under MaxWorkDayTimeSpan.
        /// </summary>
        private class SlaConfig : IServiceLevelAgreementConfig
        {
            public int MaxMetricDescriptionLength => 500;
            public int MaxMetricNameLength => 100;
            public int MaxMetricTimeLimit => 100000;
            public TimeSpan MaxWorkDayTimeSpan => TimeSpan.Parse("23:59");
            public int MinMetricTimeLimit => 1;
        }
    }
}
