using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The settings of a Confluence import: the server, the account, the space, the pages (their
    /// addresses in Files) and the clean-up of the pages' formatting. The password (or API token)
    /// is not written into the file: it is kept in the password safe, for the import file
    /// (SaveFileCredential, read back by Load) and for the server and user name (the shared
    /// credentials the wizard offers).
    /// </summary>
    public class CatapultImportConfluenceFile : CatapultImportHtmlFile
    {
        private const string SafeFolder = "ConfluenceImport";
        private Url _server;
        private string _username;
        private string _password;
        private string _selectedSpace;

        public CatapultImportConfluenceFile()
        {
        }

        public CatapultImportConfluenceFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flimpcf";

        public override string ImportType => "Confluence";

        [ImportSetting]
        public Url Server
        {
            get { return _server; }
            set { SetProperty(ref _server, value); }
        }

        [ImportSetting]
        public string Username
        {
            get { return _username; }
            set { SetProperty(ref _username, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        /// <summary>
        /// The key of the space the pages come from.
        /// </summary>
        [ImportSetting]
        public string SelectedSpace
        {
            get { return _selectedSpace; }
            set { SetProperty(ref _selectedSpace, value); }
        }

        [ImportSetting]
        public bool RemoveInlineFormatting { get; set; }

        [ImportSetting]
        public bool RemoveStyleClasses { get; set; }

        public bool HasCredential => !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password);

        /// <summary>
        /// The user names whose passwords are saved for the server.
        /// </summary>
        public StringList SharedUsernames => Url.IsNullOrEmpty(Server) ? new StringList() : OpenSafe().CollectDirectories(ServerKey);

        public void SaveSharedCredential()
        {
            var safe = OpenSafe();
            safe.AddCredential(ServerKey, Username, Username, Password);
            safe.Save();
        }

        public void RemoveSharedCredential(string username)
        {
            var safe = OpenSafe();
            safe.RemoveCredential(ServerKey, username);
            safe.Save();
        }

        public string LookupSharedPassword(string username)
        {
            return OpenSafe().LookupCredential(ServerKey, username, out _, out string password) ? password : null;
        }

        /// <summary>
        /// Keeps the user name and password for this import file (at its SourceUrl).
        /// </summary>
        public void SaveFileCredential()
        {
            var safe = OpenSafe();
            safe.AddCredential(ServerKey, SourceUrl.ToFileSystemPath(), Username, Password);
            safe.Save();
        }

        public override void Load(IUrl url)
        {
            base.Load(url);
            if (!Url.IsNullOrEmpty(Server) && OpenSafe().LookupCredential(ServerKey, url.ToFileSystemPath(), out string user, out string password))
            {
                Username = user;
                Password = password;
            }
        }

        private string ServerKey => Server?.ToString().TrimEnd('/');

        private static PasswordSafe OpenSafe()
        {
            var safe = new PasswordSafe(SafeFolder, Registry.Shared);
            safe.Load();
            return safe;
        }
    }
}
