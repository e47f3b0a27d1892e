namespace CalvaTro
{
  //============================================================================
  // DELEGATE
  public delegate bool deltypeEagleOpen(WhichAppIsRunning eWhichAppIsRunning,
                                        bool bAppSupportsDemoMode,
                                        ScannerForm formClient);

}
