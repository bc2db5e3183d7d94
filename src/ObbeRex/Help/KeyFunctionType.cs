namespace ObbeRex.Help
{
    /// <summary>
    /// Function IDs that are not in the function table.
    /// </summary>
    public enum KeyFunctionType
    {
        /// <summary>
        /// A key combination edited on the soft keyboard.
        /// </summary>
        HotKeyEdit = 254
    }
}
