using System;
using System.Diagnostics;

namespace RalneVex.Bll
{
    /// <summary>
    /// A collection of configuration settings.
    /// </summary>
    internal class Config
    {
        /// <summary>
        /// Gets the duration of the break3.
        /// </summary>
        /// <value>
        /// The duration of the break3.
        /// </value>
        public TimeSpan BreakDuration3 => _break3;

        /// <summary>
        /// Gets or sets the duration of the shift3.
        /// </summary>
        /// <value>
        /// The duration of the shift3.
        /// </value>
        public TimeSpan ShiftDuration3 => _shift3;

        /// <summary>
        /// Gets or sets the wte SOAP password.
        /// </summary>
        /// <value>
        /// The wte SOAP password.
        /// </value>
        public string WteSoapPassword { get; set; }

        /// <summary>
        /// Gets or sets the wte SOAP URL.
        /// </summary>
        /// <value>
        /// The wte SOAP URL.
        /// </value>
        public string WteSoapUrl { get; set; }

        /// <summary>
        /// Gets or sets the wte SOAP username.
        /// </summary>
        /// <value>
        /// The wte SOAP username.
        /// </value>
        public string WteSoapUsername { get; set; }

        /// <summary>
        /// Gets a value indicating whether automatic break 1.
        /// </summary>
        /// <value>
        ///   <c>true</c> if automatic break 1; otherwise, <c>false</c>.
        /// </value>
        public bool AutoBreak1 { get; } = true;

        /// <summary>
        /// Gets a value indicating whether automatic break 2.
        /// </summary>
        /// <value>
        ///   <c>true</c> if automatic break 2; otherwise, <c>false</c>.
        /// </value>
        public bool AutoBreak2 { get; } = true;

        /// <summary>
        /// Gets a value indicating whether automatic break 3.
        /// </summary>
        /// <value>
        ///   <c>true</c> if automatic break 3; otherwise, <c>false</c>.
        /// </value>
        public bool AutoBreak3 { get; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether [automatic break].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic break]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoBreaks { get; set; } = true;

        /// <summary>
        /// Gets the duration of the break1.
        /// </summary>
        /// <value>
        /// The duration of the break1.
        /// </value>
        public TimeSpan BreakDuration1 { get; } = new TimeSpan(0, 30, 0);

        /// <summary>
        /// Gets the duration of the break.
        /// </summary>
        /// <value>
        /// The duration of the break.
        /// </value>
        public TimeSpan BreakDuration2 { get; } = new TimeSpan(0, 45, 0);

        /// <summary>
        /// The break3 setting.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TimeSpan _break3;

        /// <summary>
        /// Gets or sets a value indicating whether [the daylight saving setting].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [the daylight saving setting]; otherwise, <c>false</c>.
        /// </value>
        public bool DayLightSaving { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether [multi locations].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [multi locations]; otherwise, <c>false</c>.
        /// </value>
        public bool MultiLocations { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether [rotating schedule].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [rotating schedule]; otherwise, <c>false</c>.
        /// </value>
        public bool RotatingSchedule { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether [save results].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [save results]; otherwise, <c>false</c>.
        /// </value>
        public bool SaveResults { get; set; } = false;

        /// <summary>
        /// Gets the duration of the shift duration 1.
        /// </summary>
        /// <value>
        /// The duration of the shift duration 1.
        /// </value>
        public TimeSpan ShiftDuration1 { get; } = new TimeSpan(5, 30, 0);

        /// <summary>
        /// Gets the duration of the shift duration2.
        /// </summary>
        /// <value>
        /// The duration of the shift duration2.
        /// </value>
        public TimeSpan ShiftDuration2 { get; } = new TimeSpan(10, 0, 0);

        /// <summary>
        /// The shift3 setting
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TimeSpan _shift3;
    }
}
