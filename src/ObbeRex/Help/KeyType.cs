namespace ObbeRex.Help
{
    /// <summary>
    /// Byte 0 of a key's default data as the keyboard page names it.
    /// </summary>
    public enum KeyType
    {
        Standard = 0,
        Media = 3,
        Macro = 4
    }
}
