/*
 * Kinds of network share, with a flag bit that marks special shares.
 */
using System;

namespace Trinet.Networking
{
  [Flags]
  public enum ShareType {
    Disk=0,
    Printer=1,
    Device=2,
    IPC=3,
    /// <summary>
    /// int.MinValue sets only the top bit, so it can be ORed onto a base type value.
    /// </summary>
    Special=int.MinValue
  }
}
