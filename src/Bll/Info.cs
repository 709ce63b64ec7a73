namespace RalneVex.Bll
{
    /// <summary>
    /// An Info object is a name/value pair.
    /// </summary>
    internal class Info
    {
        /// <summary>
        /// Gets or sets the name of the information.
        /// </summary>
        /// <value>
        /// The name of the information.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the information.
        /// </summary>
        /// <value>
        /// The value of the information.
        /// </value>
        public string Value { get; set; }
    }
}
