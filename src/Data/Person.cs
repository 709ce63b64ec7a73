/*
 * Holds a person's name parts, number and id with their result messages and schedule days, and
 * derives display names and the highest error level from them.
 */
using System.Collections.Generic;
using System.Linq;

namespace RalneVex.Data
{
    public class Person
    {
        public Person(int number, string lastName, string firstName, string prefixLastName)
        {
            Number = number;
            LastName = lastName;
            FirstName = firstName;
            PrefixLastName = prefixLastName;
        }

        public string FirstName { get; set; }

        /// <summary>
        /// Null or empty parts are skipped, so first name 'A' with no prefix and last name 'B'
        /// gives 'A B' without a double space.
        /// </summary>
        public string FullName => string.Join(" ", new[] {FirstName, PrefixLastName, LastName}.Where(s => !string.IsNullOrEmpty(s)));

        public int Id { get; set; }

        public string LastName { get; set; }

        public string LastNameWithPrefix => string.Join(" ", new[] { PrefixLastName, LastName }.Where(s => !string.IsNullOrEmpty(s)));

        /// <summary>
        /// Non-numeric levels count as 0, so levels "2", "x" and "5" give 5; a null or empty list
        /// gives 0.
        /// </summary>
        public int MaxErrorLevel =>
            Results != null && Results.Any()
                ? Results.Max(x => int.TryParse(x.ErrorLevel, out var l) ? l : 0)
                : 0;

        public int Number { get; set; }

        public string PrefixLastName { get; set; }

        public List<ResultMessage> Results { get; set; }

        public List<ScheduleDay> Schedule { get; set; }
    }
}
