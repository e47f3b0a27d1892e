// Stand-in for MyAdapterInfo, one adapter as the W32N55 driver enumerates it.
namespace EvvaVel
{
    public class MyAdapterInfo
    {
        public string CurrentMacAddress { get; set; }
    }
}
