namespace TELTATRO.AppKit
{
    /// <summary>
    /// Joins the program's WPF windows with its other windows: finds the window that holds an
    /// element, by the elements' Parent properties.
    /// </summary>
    public class WpfIntegrationController
    {
        /// <summary>
        /// The element itself or its nearest parent that is a T, or null.
        /// </summary>
        public T FindAncestor<T>(object element) where T : class
        {
            for (object current = element; current != null; current = current.GetType().GetProperty("Parent")?.GetValue(current))
            {
                if (current is T match)
                    return match;
            }
            return null;
        }
    }

    public partial class Application
    {
        private WpfIntegrationController _wpfIntegrationController;

        public WpfIntegrationController WpfIntegrationController => _wpfIntegrationController ??= new WpfIntegrationController();
    }
}
