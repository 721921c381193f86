
/*
 * Exposes the Confluence import UI text as static properties, each passing a numeric key and
 * English text to S.Get and returning its result. The properties are expression-bodied, so every
 * read calls S.Get again.
 */
namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public static class SharedStrings
    {
        public static string ImportConfluencePages => S.Get(7, "Import Confluence Pages...");

        // Wizard
        public static string ConfluenceServer => S.Get(8, "Confluence Server:");
        public static string Username => S.Get(9, "Username:");
        public static string Password => S.Get(10, "Password / API Token:");
        public static string Submit => S.Get(11, "Submit");
        public static string Space => S.Get(12, "Space:");
        public static string Topics => S.Get(13, "Topics");
        public static string ImportLinkedPages => S.Get(14, "Import linked pages");
        public static string Login => S.Get(15, "Login");
        /// <summary>
        /// The quick help is built from several literals joined into one string, and it covers both
        /// the local-server password and the cloud API token.
        /// </summary>
        public static string PasswordQuickHelp => S.Get(16,
                                                        "If you are working on a local server, enter your password." +
                                                        " If you are working on a cloud Confluence server," +
                                                        " enter the API token." +
                                                        " Please refer to the Atlassian website or Confluence documentation for more information.");
        public static string InvalidCredentials => S.Get(17, "Invalid credentials.");
    }
}
