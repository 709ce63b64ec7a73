/*
 * Kinds of shift, from normal and consignation shifts to job calls.
 */
namespace RalneVex.Data
{
    public enum ShiftType
    {
        Normal,
        Consignation,
        AttainabilityShift,
        AvailabilityShift,
        JobCall
    }
}
