/*
 * Runs a command-line example that sets up a WteClient with the service URL, user name and
 * password from its arguments. It builds one week of schedules for two people, adds that data to
 * the client and awaits Evaluate on it. It then prints the Results lists read back from the same
 * Person and ScheduleDay objects. Exit code 2 means wrong arguments, 1 means a WteException and 0
 * means success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RalneVex;
using RalneVex.Data;

namespace Example
{
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            // Any count other than three prints usage and exits before a client is created.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: Example.exe SERVICE_URL USERNAME PASSWORD");
                return 2;
            }

            var client = new WteClient("Example company");
            client.Initialize(args[0], args[1], args[2], autoBreaks: true, rotating: false);

            var start = new DateTime(2026, 12, 7);
            // The end is six days after start, so the period holds seven dates, one for each
            // schedule day CreatePerson builds.
            var data = new WteEvaluationData(start, start.AddDays(6));
            data.People.Add(CreatePerson(1, "Jansen", "Piet", "de", start, 8));
            // With 13 Wednesday hours, that shift runs from 8:00 to 21:00.
            data.People.Add(CreatePerson(2, "Bakker", "Anna", null, start, 13));

            try
            {
                client.AddEvaluationData(data);
                await client.Evaluate(data);
            }
            catch (WteException e)
            {
                // Only non-empty parts are joined, so a missing function or parameter leaves no
                // stray separator.
                var text = string.Join(": ", new[] { e.ErrorMessage, e.Function, e.Parameter }.Where(x => !string.IsNullOrEmpty(x)));
                Console.WriteLine($"{e.LevelMessage} {e.ErrorCode}: {text}");
                return 1;
            }

            foreach (var person in data.People)
            {
                Console.WriteLine(person.FullName);
                person.Results?.ForEach(x => Console.WriteLine($"  {x}"));
                // Days whose Results is null or empty are skipped.
                foreach (var day in person.Schedule.Where(x => x.Results != null && x.Results.Any()))
                {
                    day.Results.ForEach(x => Console.WriteLine($"  {day.Date:dd-MM-yyyy} {x}"));
                }
            }

            return 0;
        }

        /// <summary>
        ///     A person who works 8:00 to 17:00 from Monday to Friday, on Wednesday for the given hours.
        /// </summary>
        private static Person CreatePerson(int number, string lastName, string firstName, string prefixLastName, DateTime start, int wednesdayHours)
        {
            var person = new Person(number, lastName, firstName, prefixLastName)
            {
                Schedule = Enumerable.Range(0, 7).Select(x => new ScheduleDay(start.AddDays(x))).ToList()
            };
            // Saturday and Sunday keep an empty shift list.
            foreach (var day in person.Schedule.Where(x => x.Date.DayOfWeek != DayOfWeek.Saturday && x.Date.DayOfWeek != DayOfWeek.Sunday))
            {
                // For example, other weekdays end at 8 + 9 = 17:00, and Wednesday with 8 hours
                // ends at 16:00.
                var hours = day.Date.DayOfWeek == DayOfWeek.Wednesday ? wednesdayHours : 9;
                day.Shifts.Add(new ShiftInfo(TimeSpan.FromHours(8), TimeSpan.FromHours(8 + hours), ShiftType.Normal, null));
            }

            return person;
        }
    }
}
