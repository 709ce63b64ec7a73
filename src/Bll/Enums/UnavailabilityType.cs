namespace RalneVex.Bll.Enums
{
    /// <summary>
    /// Trailing comments give the German term for each absence kind.
    /// </summary>
    public enum UnavailabilityType
    {
        Vacation, //Urlaub
        Illness, //Krankheit
        SpecialLeave, //Sonderurlaub
        UnpaidLeave //Unbezahlter Urlaub
    }
}
