using System;
using System.Collections.Generic;
using System.Linq;
using RalneVex.Bll.Enums;

namespace RalneVex.Bll
{
    /// <summary>
    /// An employee entity.
    /// </summary>
    internal class Employee : IComparable<Employee>
    {
        /// <summary>
        /// Gets or sets the base location.
        /// </summary>
        /// <value>
        /// The base location.
        /// </value>
        public string BaseLocation { get; set; } = "AMS";

        /// <summary>
        /// Gets or sets the calendar of the employee.
        /// </summary>
        /// <value>
        /// My calendar.
        /// </value>
        public Calendar Calendar { get; set; } = new Calendar();

        /// <summary>
        /// Gets the company of the employee.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public Company Company { get; set; } = null;

        /// <summary>
        /// Gets or sets the text of the contractual hours.
        /// </summary>
        /// <value>
        /// The text of the contractual hours.
        /// </value>
        public string ContractualHours { get; set; }

        /// <summary>
        /// Gets or sets the date of birth of the employee.
        /// </summary>
        /// <value>
        /// The day of birth.
        /// </value>
        public DateTime DayOfBirth { get; set; } = new DateTime(0);

        /// <summary>
        /// Gets or sets the type of the day of rest.
        /// </summary>
        /// <value>
        /// The type of the day of rest.
        /// </value>
        public WeekDayType DayOfRest { get; set; } = WeekDayType.Sunday;

        /// <summary>
        /// Gets or sets the employee's first name.
        /// </summary>
        /// <value>
        /// The name of the first.
        /// </value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets the full employee's name combining first name, prefix last name and last name if they are not empty.
        /// </summary>
        /// <value>
        /// The full name.
        /// </value>
        public string FullName => string.Join(
            " ", new[] { FirstName, PrefixLastName, LastName }.Where(s => !string.IsNullOrEmpty(s)));

        /// <summary>
        /// Gets or sets the employee's gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is temporary employee.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is temporary employee; otherwise, <c>false</c>.
        /// </value>
        public bool TemporaryEmployee { get; set; } = false;

        /// <summary>
        /// Gets or sets the infos.
        /// </summary>
        /// <value>
        /// The infos.
        /// </value>
        public List<Info> Infos { get; set; } = new List<Info>();

        /// <summary>
        /// Gets or sets the employees's surname.
        /// </summary>
        /// <value>
        /// The name of the last.
        /// </value>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the opt out indication.
        /// </summary>
        /// <value>
        /// The opt out.
        /// </value>
        public bool OptOut { get; set; } = false;

        /// <summary>
        /// Gets or sets the employee number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the prefix in surname between first name and last name.
        /// </summary>
        /// <value>
        /// The name of the prefix last.
        /// </value>
        public string PrefixLastName { get; set; }

        /// <summary>
        /// Gets or sets the employee's private email.
        /// </summary>
        /// <value>
        /// My private email.
        /// </value>
        public string PrivateEmail { get; set; }

        /// <summary>
        /// Gets or sets the result schedule of the employee.
        /// </summary>
        /// <value>
        /// The result schedule.
        /// </value>
        public ResultSchedule ResultSchedule { get; set; } = new ResultSchedule();

        /// <summary>
        /// Gets or sets the section of the employee.
        /// </summary>
        /// <value>
        /// The section.
        /// </value>
        public string Section { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the employee works on Sunday.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [works on sunday]; otherwise, <c>false</c>.
        /// </value>
        public bool SundayWork { get; set; } = true;

        /// <summary>
        /// Gets or sets the team of the employee.
        /// </summary>
        /// <value>
        /// The team.
        /// </value>
        public string Team { get; set; }

        /// <summary>
        /// Gets or sets the work email of the employee.
        /// </summary>
        /// <value>
        /// My email.
        /// </value>
        public string WorkEmail { get; set; }

        /// <summary>
        /// Gets or sets the work schedule of the employee.
        /// </summary>
        /// <value>
        /// My work schedule.
        /// </value>
        public WorkSchedule WorkSchedule { get; set; }

        /// <summary>
        /// Compares the id of the current employee instance with the id of another employee
        /// and returns an integer that indicates whether the current
        /// instance precedes, follows, or occurs in the same position in the sort order as the other employee.
        /// </summary>
        /// <param name="employee">An employee object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="employee" /> in the sort order.  Zero This instance occurs in the same position in the sort order as <paramref name="employee" />. Greater than zero This instance follows <paramref name="employee" /> in the sort order.
        /// </returns>
        public int CompareTo(Employee employee)
        {
            // Orders by Id only. Id stays 0 until Company.AddEmployee assigns it, so employees not
            // yet added all compare equal. Ids are numbered per company, so employees of two
            // companies can share an id and compare as equal. A null argument throws instead of
            // sorting first, as IComparable usually expects. Names and numbers play no part in
            // this order.
            return Id.CompareTo(employee.Id);
        }

        /// <summary>
        /// Compares the current employee instance with the full name of another employee
        /// and returns an integer that indicates whether the current
        /// instance precedes, follows, or occurs in the same position in the sort order as the other employee.
        /// </summary>
        /// <param name="employee">An employee object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="employee" /> in the sort order.  Zero This instance occurs in the same position in the sort order as <paramref name="employee" />. Greater than zero This instance follows <paramref name="employee" /> in the sort order.
        /// </returns>
        public int CompareToName(Employee employee)
        {
            // Ordinal comparison is case-sensitive and works on character codes. Lowercase letters
            // come after all uppercase ones, so a full name starting with a lowercase prefix sorts
            // after every name starting with a capital. FullName skips null or empty parts, so a
            // missing prefix leaves no double space. Whitespace-only parts are still joined in.
            // The parts are merged before comparing, so first name "a b" with last name "c" equals
            // first name "a", prefix "b", last name "c".
            return string.Compare(FullName, employee.FullName, StringComparison.Ordinal);
        }
    }
}
