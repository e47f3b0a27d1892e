using System;

// In namespace CalvaTro: DataGlobal.cs (MyEventArgsIntArray) names it without importing CalvaTro.Charts.
namespace CalvaTro
{
    /// <summary>
    /// Progress-bar event data carried by MyEventArgsIntArray.
    /// </summary>
    public class ProgressBarIndicatorEventArgs : EventArgs
    {
    }
}
