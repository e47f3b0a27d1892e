namespace EagleBRAVATIX
{
    /// <summary>
    /// Band the Eagle engine acquires on.
    /// </summary>
    public enum EagleMode
    {
        Eagle24xMode,
        Eagle5xMode
    }
}
