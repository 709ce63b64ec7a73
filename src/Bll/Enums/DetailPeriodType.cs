/*
 * Kinds of detail period; each member has a fixed number from zero to five.
 */
namespace RalneVex.Bll.Enums
{
    public enum DetailPeriodType
    {
        Work = 0,
        Break = 1,
        Rest = 2,
        WorkInRest = 3,
        WorkInBreak = 4,
        WorkInWork = 5
    }
}
