namespace TELTATRO.AppKit
{
    public static partial class CommandRouter
    {
        /// <summary>
        /// The element itself when it is a responder, else its nearest parent that is one, or null.
        /// </summary>
        public static IResponder FindResponder(object element)
        {
            return element as IResponder ?? FindNextResponder(element);
        }
    }
}
