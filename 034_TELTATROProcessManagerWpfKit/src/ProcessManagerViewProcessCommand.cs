/*
 * Defines the Open Portal command and supplies its localized menu title and tooltip.
 */
using System;
using TELTATRO.AppKit;

namespace TELTATRO.ProcessManagerWpfKit
{
  public class ProcessManagerViewProcessCommand: Command
  {
    public override String MenuTitle => LocalizedStrings.Get(1, "Open Portal");
    public override String ToolTipText => LocalizedStrings.Get(2, "Open a browser to view this process.");
  }
}
