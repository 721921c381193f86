using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A message the user may ask not to be shown again (remembered by its key); then it
    /// answers with its default result without showing.
    /// </summary>
    public class ShowOnceDialog : Dialog
    {
        private readonly CheckBox _dontShow = new CheckBox { Name = "mDontShowAgain", Dock = DockStyle.Bottom, AutoSize = true };

        public ShowOnceDialog(string message)
        {
            var text = new Label { Name = "mMessage", Text = message, Dock = DockStyle.Fill, Padding = new Padding(8) };
            var content = new Panel { Dock = DockStyle.Fill };
            content.Controls.Add(text);
            content.Controls.Add(_dontShow);
            _dontShow.Text = StringManager.Get(typeof(ShowOnceDialog), 1, "Don't show this message again");
            LayOutWithButtons(content, SharedStrings.DialogOK, SharedStrings.DialogCancel);
            ClientSize = new System.Drawing.Size(380, 150);
        }

        private static Registry Settings => new Registry(Registry.Shared, "ShowOnce");

        public static DialogResult RunOKCancelDialog(IWin32Window owner, string message, string key, DialogResult defaultResult)
        {
            if (Settings.GetBool(key, false))
                return defaultResult;
            using (var dialog = new ShowOnceDialog(message))
            {
                var result = dialog.Run(owner);
                if (result == defaultResult && dialog._dontShow.Checked)
                    Settings.Set(key, "true");
                return result;
            }
        }
    }

    /// <summary>
    /// The line that divides a dialog's content from its buttons.
    /// </summary>
    public class WizardDividerControl : Control
    {
        public WizardDividerControl()
        {
            Height = 2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, 0, 0, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
        }
    }

    /// <summary>
    /// Replays recorded commands; ExecutingCommand is the one it runs now (null when none).
    /// </summary>
    public class MacroController
    {
        public Command ExecutingCommand { get; set; }
    }

    public partial class MdiEditor
    {
        public MacroController MacroController { get; } = new MacroController();
    }

    /// <summary>
    /// What the program asks of Windows about its windows.
    /// </summary>
    public static class Win32Wrapper
    {
        /// <summary>
        /// The control that has the focus in the active window, or null.
        /// </summary>
        public static object NearestFocusedControl
        {
            get
            {
                Control control = Form.ActiveForm;
                while (control is ContainerControl container && container.ActiveControl != null)
                    control = container.ActiveControl;
                return control;
            }
        }
    }

    public static class UserAssistantFiles
    {
        /// <summary>
        /// Hands the file to the program registered for it ("default"); false when none opens it.
        /// </summary>
        public static bool TrySendFile(this IUserAssistant ua, string verb, IUrl file)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file.ToFileSystemPath()) { UseShellExecute = true });
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
