/*
 * Defines an exception that carries a numeric error code, a severity level, a message and optional
 * function, parameter and module context, together with a table of negative error codes. Callers
 * build it with one of two constructors and read the properties back, while LevelMessage turns the
 * level into display text on each read.
 */
using System;

namespace RalneVex
{
    public class WteException : Exception
    {
        /// <summary>
        /// Values run from most severe (0) to least severe (3).
        /// </summary>
        public enum ErrorLevel
        {
            Fatal = 0,
            Critical = 1,
            Warning = 2,
            Information = 3
        }

        /// <summary>
        /// The text goes into ErrorMessage only; neither constructor passes anything to the base
        /// Exception.
        /// </summary>
        public WteException(int errorCode, ErrorLevel errorLevel, string message, string function, string parameter)
        {
            ErrorCode = errorCode;
            Level = errorLevel;
            ErrorMessage = message;
            Function = function;
            Parameter = parameter;
        }

        /// <summary>
        /// Function, Parameter and Module stay null with this overload.
        /// </summary>
        public WteException(int errorCode, ErrorLevel errorLevel, string message)
        {
            ErrorCode = errorCode;
            Level = errorLevel;
            ErrorMessage = message;
        }

        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string Function { get; set; }
        public ErrorLevel Level { get; set; }

        /// <summary>
        /// This is computed on every read, so a Level outside the four named values, such as
        /// (ErrorLevel)7, makes reading this property throw ArgumentOutOfRangeException.
        /// </summary>
        public string LevelMessage => GetLevelMessage();

        /// <summary>
        /// No constructor sets Module, so it is null unless assigned through the setter.
        /// </summary>
        public string Module { get; set; }
        public string Parameter { get; set; }

        private string GetLevelMessage()
        {
            switch (Level)
            {
                case ErrorLevel.Fatal:
                    return "Fatal Error";
                case ErrorLevel.Critical:
                    return "Critical Error";
                case ErrorLevel.Warning:
                    return "Warning";
                case ErrorLevel.Information:
                    return "Information";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// All codes are negative; they are static readonly rather than const, so they cannot be
        /// used as case labels in a switch.
        /// </summary>
        internal class ErrorCodes
        {
            internal static readonly int CannotCreateWteXml = -1113;
            internal static readonly int CannotCreateWteXmlContent = -1112;
            internal static readonly int CannotCreateXmlClientInfo = -1110;
            internal static readonly int CannotCreateXmlResults = -1111;
            internal static readonly int CannotFillXmlPlanningList = -1070;
            internal static readonly int CannotSortCsvArray = -1040;
            internal static readonly int CsvParseFailed = -1080;
            internal static readonly int Error = -1;
            internal static readonly int EvaResultsFailed = -1140;
            internal static readonly int NoValidDateFormat = -1030;
            internal static readonly int NoValidDateNull = -1031;
            internal static readonly int PasswordEmpty = -1002;
            internal static readonly int PasswordInvalid = -1003;
            internal static readonly int ServerClientNoLongerSupportedUpdate = -1025;
            internal static readonly int ServerClientNotAllowedForAccount = -1026;
            internal static readonly int ServerConnectionFailed = -1131;
            internal static readonly int ServerNotFound = -1023;
            internal static readonly int ServerNotSignedOn = -1022;
            internal static readonly int ServerSubscriptionExpired = -1024;
            internal static readonly int ServerUrlEmpty = -1020;
            internal static readonly int ServerUrlInvalid = -1021;
            internal static readonly int Unknown = -999;
            internal static readonly int UsernameEmpty = -1000;
            internal static readonly int UsernameInvalid = -1001;
        }
    }
}
