/*
 * Declares three callback delegate signatures: two receive an ArrayList of BSSID info, and one
 * receives a best-channel results array with its element count.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CalvaTro.Charts;

namespace CalvaTro
{
  public delegate void deltype11(  ArrayList aoBssidInfo);  

  /// <summary>
  /// Takes the same list as deltype11, plus two long values.
  /// </summary>
  public delegate void deltype12(ArrayList aoBssidInfo, long lParam1, long lParam2);

  // Channel Occupancy Delegate   
  public delegate void deltype10(InteropDataType eInteropDataType,
                                 BestChannelResults[] aoBestChannelResults,
                                 int iNElems);
}
