namespace RalneVex.Bll
{
    /// <summary>
    /// An evaluator detail for the evaluator.
    /// </summary>
    internal class SubEvaluator
    {
        /// <summary>
        /// Gets or sets the code of the sub evaluator.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the description of the sub evaluator.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the evaluator.
        /// </summary>
        /// <value>
        /// The evaluator.
        /// </value>
        public Evaluator Evaluator { get; set; }

        /// <summary>
        /// Gets or sets the level?.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        public string Level { get; set; }

        /// <summary>
        /// Gets or sets the order in the list of evaluators.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public string Order { get; set; }
    }
}
