namespace ObbeRex.Help
{
    /// <summary>
    /// Bits of byte 1 for a Media key.
    /// </summary>
    public enum MacroKeyType
    {
        PLAY = 0x01,
        STOP = 0x02,
        NEXT = 0x04,
        MAIL = 0x08,
        VOICEDOWN = 0x10,
        PREV = 0x20,
        VOICEUP = 0x40
    }
}
