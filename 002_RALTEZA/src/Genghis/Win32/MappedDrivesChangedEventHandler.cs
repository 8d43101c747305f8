/*
 * Event signature raised when mapped drives change; it carries no extra data.
 */
using System;

namespace Genghis.Win32
{
  public delegate void MappedDrivesChangedEventHandler(object sender, EventArgs e);
}
