using System;

namespace TELTATRO.CoreKit
{
    public partial class PasswordSafe
    {
        /// <summary>
        /// The directories that credentials are saved for on the host, in the order they were
        /// added.
        /// </summary>
        public StringList CollectDirectories(string host)
        {
            var directories = new StringList();
            foreach (var credential in _credentials.Values)
            {
                if (string.Equals(credential.Host, host, StringComparison.OrdinalIgnoreCase))
                    directories.Add(credential.Directory);
            }
            return directories;
        }
    }
}
