/*
 * Defines the End Process command and supplies its localized menu title and tooltip.
 */
using System;
using TELTATRO.AppKit;

namespace TELTATRO.ProcessManagerWpfKit
{
  public class ProcessManagerEndProcessCommand: Command
  {
    public override String MenuTitle => LocalizedStrings.Get(3, "End Process");
    public override String ToolTipText => LocalizedStrings.Get(4, "End this process.");
  }
}
