namespace TELTATRO.AppKit
{
    /// <summary>
    /// Flags a dialog keeps per control: loading (its content is being fetched) and disableSync
    /// (its value is not written back to the dialog's properties).
    /// </summary>
    public enum ControlProperties
    {
        loading,
        disableSync
    }
}
