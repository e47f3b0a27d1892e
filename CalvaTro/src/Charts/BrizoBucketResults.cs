namespace CalvaTro.Charts
{
    /// <summary>
    /// Channel-profiler (Brizo) results: per 0-based channel index the available bandwidth in
    /// percent, with the same current/lowest/highest/average statistics as the Eagle scans.
    /// </summary>
    public class BrizoBucketResults : ScanResults
    {
    }
}
