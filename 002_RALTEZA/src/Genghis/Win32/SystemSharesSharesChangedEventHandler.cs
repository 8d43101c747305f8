/*
 * Event signature raised when system shares change; it carries plain EventArgs.
 */
using System;

namespace Genghis.Win32
{
  public delegate void SystemSharesSharesChangedEventHandler(object sender, EventArgs e);
}
