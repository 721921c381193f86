/*
 * Holds a user name value together with the highlight flag that IsHighlightedConverter writes.
 */
namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class UsernameViewModel
    {
        public string Value { get; set; }
        public bool IsHighlighted { get; set; }
    }
}
