using System;
using System.Linq;
using System.Xml.Linq;
using RalneVex.Data;
using RalneVex.XmlIn;

namespace RalneVex.Tests
{
    /// <summary>
    ///     One week of schedules, as a scheduling program hands them to <see cref="WteClient" />.
    /// </summary>
    internal static class TestData
    {
        /// <summary>
        /// Tests treat this date as the Monday of the week; Week and Person count days from it.
        /// </summary>
        public static readonly DateTime Monday = new DateTime(2026, 12, 7);

        /// <summary>
        /// The default URL serves tests that never call the service and only build or read XML.
        /// </summary>
        public static WteClient Client(bool autoBreaks, string url = "http://127.0.0.1:9/wtesoap/services/timelinesoap", string username = "planner", string password = "secret")
        {
            var client = new WteClient("Test company");
            client.Initialize(url, username, password, autoBreaks, false);
            return client;
        }

        public static WteEvaluationData Week(params Person[] people)
        {
            // Monday to Monday plus six is seven days, one whole week.
            var data = new WteEvaluationData(Monday, Monday.AddDays(6));
            data.People.AddRange(people);
            return data;
        }

        /// <summary>
        ///     A person with a ScheduleDay for every day of the week, holding the given shifts on Monday.
        /// </summary>
        public static Person Person(int number, params ShiftInfo[] mondayShifts)
        {
            // Every day of the week gets a ScheduleDay, even without shifts, so tests can reach
            // any day by index 0 to 6.
            var person = new Person(number, "Jansen", "Piet", null)
            {
                Schedule = Enumerable.Range(0, 7).Select(x => new ScheduleDay(Monday.AddDays(x))).ToList()
            };
            person.Schedule[0].Shifts.AddRange(mondayShifts);
            return person;
        }

        public static ShiftInfo Shift(int startHour, int endHour, ShiftType shiftType = ShiftType.Normal, string wteCode = null)
        {
            // Only whole hours are used. An end before the start, as in 17 to 2, runs past
            // midnight.
            return new ShiftInfo(TimeSpan.FromHours(startHour), TimeSpan.FromHours(endHour), shiftType, wteCode);
        }

        public static XElement Planning(WteClient client)
        {
            return XElement.Parse(new PlanningXmlBuilder(client.Company).ToString());
        }

        /// <summary>
        ///     The shift periods of a person's Monday in the planning XML, as "start type".
        /// </summary>
        public static string[] MondayShiftPeriods(WteClient client, int personId = 1)
        {
            // Dates are compared as dd-MM-yyyy, the format of the planning's period dates.
            return Planning(client).Elements("person").Single(x => (string)x.Attribute("id") == personId.ToString())
                .Descendants("period").Where(x => (string)x.Attribute("date") == Monday.ToString("dd-MM-yyyy"))
                .Descendants("shiftperiod").Select(x => $"{x.Attribute("start").Value} {x.Attribute("type").Value}").ToArray();
        }
    }
}
