namespace ObbeRex.Entity
{
    /// <summary>
    /// The key byte of a cursor-move step: where the point is measured from.
    /// </summary>
    public enum EmPOINTTYPE
    {
        POINT_TYPE_RELATIVE = 250,
        POINT_TYPE_ABSOLUTE = 251
    }
}
