namespace CalvaTro
{
    /// <summary>
    /// Apps compared with DataGlobals.ThisApp by number that WhichAppIsRunning does not hold (none of them runs here).
    /// </summary>
    public enum SpecificApp
    {
        BRAVATIX_WINUI = 0
    }
}
