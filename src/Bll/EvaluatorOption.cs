namespace RalneVex.Bll
{
    /// <summary>
    /// The definition of an option of an evaluator.
    /// </summary>
    internal class EvaluatorOption
    {
        /// <summary>
        /// Gets or sets the code of the option.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the default value of this option.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="EvaluatorOption" /> is editable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if editable; otherwise, <c>false</c>.
        /// </value>
        public bool Editable { get; set; } = false;

        /// <summary>
        /// Gets or sets the evaluator.
        /// </summary>
        /// <value>
        /// The evaluator.
        /// </value>
        public Evaluator Evaluator { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of this option value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public string Maxvalue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of this option value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        public string Minvalue { get; set; }

        /// <summary>
        /// Gets or sets the order of the option in the list.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public string Order { get; set; }

        /// <summary>
        /// Gets or sets the title of this option.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the type of this option.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the value of this option.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }
    }
}
