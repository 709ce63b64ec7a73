using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RalneVex.Bll.Extensions;

namespace RalneVex.Bll
{
    /// <summary>
    /// The definition of an evaluator (which is an instance that will evaluate the wte schedule.
    /// </summary>
    internal class Evaluator
    {
        /// <summary>
        /// Gets the options of the evaluator.
        /// </summary>
        /// <value>
        /// The evaluator options.
        /// </value>
        public List<EvaluatorOption> EvaluatorOptions { get; } = new List<EvaluatorOption>();

        /// <summary>
        /// Gets the sub evaluators.
        /// </summary>
        /// <value>
        /// The sub evaluators.
        /// </value>
        public List<SubEvaluator> SubEvaluators { get; } = new List<SubEvaluator>();

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evaluator" /> is allowed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if allowed; otherwise, <c>false</c>.
        /// </value>
        public bool Allowed { get; set; }

        /// <summary>
        /// Gets or sets the category of the evaluator.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the code of the evaluator.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the description of the evaluator.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evaluator" /> is editable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if editable; otherwise, <c>false</c>.
        /// </value>
        public bool Editable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evaluator" /> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enable { get; set; }

        /// <summary>
        /// Gets or sets the end date of the evaluator.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public string EndDate { get; set; }

        /// <summary>
        /// Gets or sets the group of the evaluator.
        /// </summary>
        /// <value>
        /// The group.
        /// </value>
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the maximum planning lines.
        /// </summary>
        /// <value>
        /// The maximum planning lines.
        /// </value>
        public string MaxPlanningLines { get; set; }

        /// <summary>
        /// Gets or sets the order of this evaluator in the list of evaluators.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public string Order { get; set; }

        /// <summary>
        /// Gets or sets the type of the period.
        /// </summary>
        /// <value>
        /// The type of the period.
        /// </value>
        public string PeriodType { get; set; }

        /// <summary>
        /// Gets or sets the start date of the evaluator.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public string StartDate { get; set; }

        /// <summary>
        /// Gets or sets the type of the subscription.
        /// </summary>
        /// <value>
        /// The type of the subscription.
        /// </value>
        public string SubscriptionType { get; set; }

        /// <summary>
        /// Gets or sets the title of the evaluator.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Adds the option of the evaluator.
        /// </summary>
        /// <param name="evaluatorOption">The evaluator option.</param>
        public void AddEvaluatorOption(EvaluatorOption evaluatorOption)
        {
            // The back-reference is set before storing, so every listed option points to this
            // evaluator. A duplicate add lists the option twice.
            evaluatorOption.Evaluator = this;
            EvaluatorOptions.Add(evaluatorOption);
        }

        /// <summary>
        /// Adds the sub evaluator of the evaluator.
        /// </summary>
        /// <param name="subEvaluator">The sub evaluator.</param>
        public void AddSubEvaluator(SubEvaluator subEvaluator)
        {
            // Unlike options, the sub evaluator's Evaluator reference is not set here. It keeps
            // whatever value the caller gave it.
            SubEvaluators.Add(subEvaluator);
        }

        /// <summary>
        /// Creates an instance from XML definition at start up parsing.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        /// <returns></returns>
        public static Evaluator CreateFromXmlNode(XmlNode xmlNode)
        {
            // Missing attributes leave Code null and each flag false. Attributes is null for
            // non-element nodes, and the null-conditional chain covers that case. A flag is true
            // only for the exact lowercase text "true"; "True" or "1" read as false.
            Evaluator evaluator = new Evaluator
            {
                Code = xmlNode.Attributes?["code"]?.Value,
                Enable = xmlNode.Attributes?["enabled"]?.Value == "true",
                Editable = xmlNode.Attributes?["editable"]?.Value == "true",
                Allowed = xmlNode.Attributes?["allowed"]?.Value == "true"
            };

            // ChildNodes also yields text and comment nodes. These, and any element with a name
            // not matched below, are skipped silently. A section that appears more than once is
            // handled each time, in document order.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "display":
                        evaluator.HandleDisplay(node);
                        break;
                    case "subevaluators":
                        evaluator.HandleSubEvaluators(node);
                        break;
                    case "options":
                        evaluator.HandleOptions(node);
                        break;
                }
            }

            return evaluator;
        }
    }
}
