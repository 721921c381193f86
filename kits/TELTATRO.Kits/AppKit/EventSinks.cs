namespace TELTATRO.AppKit
{
    /// <summary>
    /// A view that refreshes itself when the program updates its user interface.
    /// </summary>
    public interface IUIUpdateConsumer
    {
        void InitiateUpdate();
    }

    /// <summary>
    /// Told when an editor closes.
    /// </summary>
    public interface IEditorClosedEventSink
    {
        void OnEditorClosed(Editor e);
    }

    /// <summary>
    /// Told when the project closes (by the editor that held it).
    /// </summary>
    public interface IProjectClosedEventSink
    {
        void OnProjectClosed(Editor e);
    }
}
