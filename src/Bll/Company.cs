using System.Collections.Generic;
using RalneVex.XmlOut;

namespace RalneVex.Bll
{
    /// <summary>
    /// A company entity.
    /// </summary>
    internal class Company
    {
        /// <summary>
        /// Creates a new company given a name.
        /// </summary>
        /// <param name="name">Name of the company.</param>
        public Company(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public Config Config { get; } = new Config();

        /// <summary>
        /// Gets the employees.
        /// </summary>
        /// <value>
        /// The employees.
        /// </value>
        public List<Employee> Employees { get; } = new List<Employee>();

        /// <summary>
        /// Gets or sets the evaluation result XML builder.
        /// </summary>
        /// <value>
        /// The evaluation result XML.
        /// </value>
        public EvaluationResultXmlBuilder EvaluationResultXml { get; set; }

        /// <summary>
        /// Gets or sets the evaluators.
        /// </summary>
        /// <value>
        /// The evaluators.
        /// </value>
        public List<Evaluator> Evaluators { get; set; }

        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; }

        /// <summary>
        /// Adds the employee.
        /// </summary>
        /// <param name="employee">The employee.</param>
        public int AddEmployee(Employee employee)
        {
            // Ids are 1-based and come from the list length: the first employee gets 1 and the
            // third gets 3. They stay unique only while employees are added through this method
            // alone and never removed.
            var employeeId = Employees.Count + 1;
            employee.Id = employeeId;
            // Overwrites any Id and Company the employee already had. Adding the same employee
            // twice gives it the newer id and two list entries.
            employee.Company = this;
            Employees.Add(employee);
            return employeeId;
        }
    }
}
