namespace MyEncryption
{
    /// <summary>
    /// A product's value is its index in Authorizor's product name list (GetProductIdFromName casts
    /// the index), so the order must match that list.
    /// </summary>
    public enum AuthorizorProductID
    {
        None = -1,
        RFExplorer = 0,     // RFEXPLORER
        AirSleuthPro,       // AIRSLEUTH-PRO
        AirSleuthLite,      // AIRSLEUTH-LITE
        WifiSleuth,         // WIFISLEUTH
        AirHorn,            // AIRHORN
        WifiEagle,          // WIFIEAGLE
        WifiCopper,         // WIFICOPPER
        AirHornDbx,         // AIRHORNDBX
        IMMITest,           // IMMITEST
        AirQT,              // AIRQT
        WifiGauge,          // WIFIGAUGE
        GenericApp,         // GENERICAPP
        PacCapTransmitter,  // PACCAPTRANSMITTER
        WifiProfiler,       // WIFIPROFILER
        WifiScope,          // WIFISCOPE
        VeraLink,           // VERALINK
        PAWS4400,           // PAWS4400
        Touchstone,         // TOUCHSTONE
        TouchstonePro,      // TOUCHSTONEPRO
        ClearWaves,         // CLEARWAVES
        WifiSurveyor        // WIFIBUILDER (index 20; the only product name left for it)
    }
}
