namespace ZarzadzanieHotelem.Model
{
    /// <summary>
    /// Typy Message Box-ów w projekcie.
    /// </summary>
    public enum TypeOfMessage
    {
        Error,
        Information,
        Danger,
        Tip
    }
}
