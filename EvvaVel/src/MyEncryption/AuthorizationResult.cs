namespace MyEncryption
{
    /// <summary>
    /// Outcome of the licence check, held in Authorizor.Value.
    /// </summary>
    public enum AuthorizationResult
    {
        None,
        Success,
        Failed,
        RunDemoMode,
        ExitApplication
    }
}
