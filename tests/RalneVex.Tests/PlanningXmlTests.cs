/*
 * Checks the planning XML that PlanningXmlBuilder makes from client.Company after
 * AddEvaluationData has run. Each shift period is written as its start and type, with the shift's
 * end as a last rest period. No test calls Evaluate, so the default URL is never reached.
 */
using System;
using System.Linq;
using RalneVex.Data;
using Xunit;
using static RalneVex.Tests.TestData;

namespace RalneVex.Tests
{
    /// <summary>
    ///     The planning XML that <see cref="WteClient.AddEvaluationData" /> prepares for the service.
    /// </summary>
    public class PlanningXmlTests
    {
        [Fact]
        public void BreakPlannedByTheCallerIsUnpaidAndNotConsignated()
        {
            var shift = Shift(8, 17);
            shift.BreakStartTime = TimeSpan.FromHours(12);
            shift.BreakEndTime = new TimeSpan(12, 30, 0);
            var client = Client(autoBreaks: false);

            client.AddEvaluationData(Week(Person(1, shift)));

            Assert.Equal(new[] { "08:00 work", "12:00 break", "12:30 work", "17:00 rest" }, MondayShiftPeriods(client));
            var breakParameters = Planning(client).Descendants("shiftperiod").Single(x => (string)x.Attribute("type") == "break")
                .Descendants("parameter").ToDictionary(x => (string)x.Attribute("name"), x => (string)x.Attribute("value"));
            Assert.Equal("false", breakParameters["paid"]);
            Assert.Equal("false", breakParameters["consignated"]);
        }

        /// <summary>
        /// The break is placed around the middle of the shift. For 08:00 to 17:00 the midpoint is
        /// 12:30, giving a 30-minute break from 12:15 to 12:45. For 06:00 to 20:00 the break is 45
        /// minutes around 13:00, from 12:37:30 to 13:22:30, written as 12:38 and 13:23. The shift
        /// through midnight still gets its break, a four-hour shift gets none, and nothing is added
        /// with automatic breaks off.
        /// </summary>
        [Theory]
        [InlineData(true, 8, 17, new[] { "08:00 work", "12:15 break", "12:45 work", "17:00 rest" })]
        [InlineData(true, 6, 20, new[] { "06:00 work", "12:38 break", "13:23 work", "20:00 rest" })]
        [InlineData(true, 17, 2, new[] { "17:00 work", "21:15 break", "21:45 work", "02:00 rest" })]
        [InlineData(true, 8, 12, new[] { "08:00 work", "12:00 rest" })]
        [InlineData(false, 6, 20, new[] { "06:00 work", "20:00 rest" })]
        public void AutomaticBreakIsCentredAndLongerForLongerShifts(bool autoBreaks, int startHour, int endHour, string[] shiftPeriods)
        {
            var client = Client(autoBreaks);

            client.AddEvaluationData(Week(Person(1, Shift(startHour, endHour))));

            Assert.Equal(shiftPeriods, MondayShiftPeriods(client));
        }

        /// <summary>
        /// The WTE code goes into the parameter "info". V and BV set "vacation" to true, while Z
        /// sets "illness".
        /// </summary>
        [Theory]
        [InlineData("V", "vacation")]
        [InlineData("BV", "vacation")]
        [InlineData("Z", "illness")]
        public void WteCodeMarksTheShiftAsVacationOrIllness(string wteCode, string parameter)
        {
            var client = Client(autoBreaks: false);

            client.AddEvaluationData(Week(Person(1, Shift(8, 17, ShiftType.Normal, wteCode))));

            var parameters = Planning(client).Descendants("shift").Single().Element("parameters").Elements("parameter")
                .ToDictionary(x => (string)x.Attribute("name"), x => (string)x.Attribute("value"));
            Assert.Equal(wteCode, parameters["info"]);
            Assert.Equal("true", parameters[parameter]);
        }

        [Fact]
        public void PeopleWithoutShiftsAreLeftOutAndTheScheduleMustBeWholeWeeks()
        {
            var client = Client(autoBreaks: false);

            // Person 2 has seven empty days and no shift, so the planning holds only person 1.
            client.AddEvaluationData(Week(Person(1, Shift(8, 17)), Person(2)));

            Assert.Equal("1", (string)Planning(client).Elements("person").Single().Attribute("id"));
            // Monday to Monday plus nine days is ten days, which is not a whole number of weeks,
            // so AddEvaluationData throws.
            var tenDays = new WteEvaluationData(Monday, Monday.AddDays(9));
            tenDays.People.Add(Person(3, Shift(8, 17)));
            Assert.Throws<WteException>(() => Client(autoBreaks: false).AddEvaluationData(tenDays));
        }

        /// <summary>
        /// The job call from 19:00 to 20:00 lies inside the 18:00 to 23:00 shift, even though it is
        /// listed before it. That hour of the holding shift becomes workinrest and the rest of the
        /// shift stays rest. The job call adds no periods of its own.
        /// </summary>
        [Theory]
        [InlineData(ShiftType.Consignation)]
        [InlineData(ShiftType.AvailabilityShift)]
        public void JobCallBecomesWorkInRestOfTheShiftThatHoldsIt(ShiftType shiftType)
        {
            var client = Client(autoBreaks: false);

            client.AddEvaluationData(Week(Person(1, Shift(19, 20, ShiftType.JobCall), Shift(18, 23, shiftType))));

            Assert.Equal(new[] { "18:00 rest", "19:00 workinrest", "20:00 rest", "23:00 rest" }, MondayShiftPeriods(client));
        }

        [Fact]
        public void JobCallThatNoShiftHoldsLeavesTheDayAsItWas()
        {
            var client = Client(autoBreaks: false);

            // The job call at 06:00 to 07:00 falls outside the 18:00 to 23:00 shift, so it changes
            // nothing and adds no periods.
            client.AddEvaluationData(Week(Person(1, Shift(18, 23, ShiftType.Consignation), Shift(6, 7, ShiftType.JobCall))));

            Assert.Equal(new[] { "18:00 rest", "23:00 rest" }, MondayShiftPeriods(client));
        }

        [Fact]
        public void PersonIsNamedWithThePrefixOfTheLastName()
        {
            var client = Client(autoBreaks: false);
            var person = Person(1, Shift(8, 17));
            person.PrefixLastName = "de";

            client.AddEvaluationData(Week(person));

            Assert.Equal("Piet de Jansen", (string)Planning(client).Element("person").Attribute("name"));
        }
    }
}
