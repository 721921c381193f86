using System.Threading.Tasks;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A link of the chain that commands travel along: a controller (IResponderController)
    /// handles a command (OnCommand), tells whether it is enabled (OnCommand with
    /// CommandContext.InUpdate, or OnUpdateCommand), or the command passes to the next responder.
    /// </summary>
    public partial interface IResponder
    {
        IResponder GetFirstResponder();

        IResponder GetNextResponder();
    }

    /// <summary>
    /// The handling part of a responder: it refreshes its view and answers commands.
    /// </summary>
    public partial interface IResponderController
    {
        void UpdateUI();

        bool OnCommand(CommandContext cc);
    }

    /// <summary>
    /// The handling part of a responder whose commands may run asynchronously.
    /// </summary>
    public partial interface IResponderControllerAsync
    {
        bool OnUpdateCommand(CommandContext cc);

        Task<bool> OnCommandAsync(CommandContext cc);
    }

    /// <summary>
    /// A responder whose commands may run asynchronously.
    /// </summary>
    public partial interface IResponderAsync : IResponder, IResponderController, IResponderControllerAsync
    {
    }
}
