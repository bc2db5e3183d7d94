namespace ObbeRex.Help
{
    /// <summary>
    /// Byte 0 of a key's three data bytes: where the key's function comes from.
    /// </summary>
    public enum KeyFrom
    {
        /// <summary>
        /// A keyboard key: byte 1 is its HID usage.
        /// </summary>
        BoardKey = 0,
        /// <summary>
        /// One modifier: byte 1 is its bit.
        /// </summary>
        SpecialKey = 3,
        /// <summary>
        /// A key combination: byte 1 holds the modifier bits, byte 2 the key.
        /// </summary>
        Macro = 6,
        /// <summary>
        /// A user macro: byte 1 is the macro ID.
        /// </summary>
        MySelf = 7
    }
}
