/*
 * Classifies results as messages, or as count, percentage or average figures.
 */
namespace RalneVex.Bll.Enums
{
    public enum ResultType
    {
        Info,
        Warning,
        Error,
        Count,
        Percentage,
        Average,
        Unknown
    }
}
