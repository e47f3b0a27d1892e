namespace RaldaVan
{
    /// <summary>
    /// Subset indexes of the spectrum trace chart (RFXSpectrumTrace).
    /// </summary>
    public enum Subsets
    {
        InSignalConnectedDots,      // current trace
        GreenDashed,                // max hold
        RedTriangles,
        BlueBar
    }
}
