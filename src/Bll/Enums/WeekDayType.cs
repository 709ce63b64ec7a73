/*
 * Names the seven days of the week with Sunday first.
 */
namespace RalneVex.Bll.Enums
{
    public enum WeekDayType
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
