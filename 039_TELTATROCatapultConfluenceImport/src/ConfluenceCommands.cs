/*
 * Exposes one shared SubmitLoginInfo command instance, obtained from a per-type singleton, for the
 * login step to raise.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public static class ConfluenceCommands
    {
        public static Command SubmitLoginInfo { get { return Singleton.FromType<SubmitLoginInfoCommand>(); } }
    }

    public class SubmitLoginInfoCommand : Command
    {
    }
}
