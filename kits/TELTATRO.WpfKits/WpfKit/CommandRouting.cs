using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TELTATRO.AppKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// Joins a button of a WPF view to a command of the kits, as an attached property
    /// (wpf:CommandRouting.Command="{x:Static local:XxxCommands.Yyy}"): a click sends the command
    /// along the responders from the button up (the page or window that holds it first), to
    /// OnCommandAsync or OnCommand; the button is enabled as they answer it (OnUpdateCommand, or
    /// OnCommand in the update pass), asked again whenever WPF requeries its commands.
    /// </summary>
    public static class CommandRouting
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(Command), typeof(CommandRouting), new PropertyMetadata(null, OnCommandChanged));

        public static Command GetCommand(DependencyObject element)
        {
            return (Command)element.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject element, Command value)
        {
            element.SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (element is ButtonBase button)
                button.Command = e.NewValue is Command command ? new ResponderCommand(command, button) : null;
        }

        private class ResponderCommand : ICommand
        {
            private readonly Command _command;
            private readonly ButtonBase _button;

            public ResponderCommand(Command command, ButtonBase button)
            {
                _command = command;
                _button = button;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                var cc = new CommandContext(_command, _command.DefaultArgument, true);
                for (var r = CommandRouter.FindResponder(_button)?.GetFirstResponder(); r != null; r = r.GetNextResponder())
                {
                    if ((r is IResponderControllerAsync controllerAsync && controllerAsync.OnUpdateCommand(cc)) || (r is IResponderController controller && controller.OnCommand(cc)))
                        return cc.Enabled;
                }
                return false;
            }

            public async void Execute(object parameter)
            {
                var cc = new CommandContext(_command, _command.DefaultArgument);
                for (var r = CommandRouter.FindResponder(_button)?.GetFirstResponder(); r != null; r = r.GetNextResponder())
                {
                    if ((r is IResponderControllerAsync controllerAsync && await controllerAsync.OnCommandAsync(cc)) || (r is IResponderController controller && controller.OnCommand(cc)))
                        return;
                }
            }
        }
    }
}
