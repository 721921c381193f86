using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The credentials a user saved per host and directory (a user name or token and a password or
    /// token), kept in the registry below the given root and folder. Load reads them, the changes
    /// are made in memory and Save writes them back. The file lies in the user's profile and is
    /// only as private as that profile.
    /// </summary>
    public partial class PasswordSafe
    {
        private const string UserValue = "User";
        private const string PasswordValue = "Password";
        private const string HostValue = "Host";
        private const string DirectoryValue = "Directory";

        private readonly Registry _registry;
        private readonly Dictionary<string, (string Host, string Directory, string User, string Password)> _credentials =
            new Dictionary<string, (string, string, string, string)>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _removed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public PasswordSafe(string folder, Registry root)
        {
            _registry = new Registry(root ?? Registry.Shared, folder);
        }

        public void Load()
        {
            _credentials.Clear();
            _removed.Clear();
            foreach (string name in _registry.GetSubKeyNames())
            {
                using (var key = new Registry(_registry, name))
                {
                    _credentials[name] = (key.GetAttributeString(HostValue), key.GetAttributeString(DirectoryValue),
                        key.GetAttributeString(UserValue), key.GetAttributeString(PasswordValue));
                }
            }
        }

        public void AddCredential(string host, string directory, string user, string password)
        {
            string name = KeyName(host, directory);
            _removed.Remove(name);
            _credentials[name] = (host, directory, user, password);
        }

        /// <summary>
        /// Tells whether credentials are saved for the host and directory; user and password are
        /// null when not.
        /// </summary>
        public bool LookupCredential(string host, string directory, out string user, out string password)
        {
            if (_credentials.TryGetValue(KeyName(host, directory), out var credential))
            {
                user = credential.User;
                password = credential.Password;
                return true;
            }
            user = password = null;
            return false;
        }

        public void RemoveCredential(string host, string directory)
        {
            string name = KeyName(host, directory);
            if (_credentials.Remove(name))
                _removed.Add(name);
        }

        public void Save()
        {
            foreach (string name in _removed)
            {
                using (var key = new Registry(_registry, name))
                    key.DeleteKey();
            }
            _removed.Clear();
            foreach (var credential in _credentials)
            {
                using (var key = new Registry(_registry, credential.Key))
                {
                    key.SetAttribute(HostValue, credential.Value.Host);
                    key.SetAttribute(DirectoryValue, credential.Value.Directory);
                    key.SetAttribute(UserValue, credential.Value.User);
                    key.SetAttribute(PasswordValue, credential.Value.Password);
                }
            }
        }

        /// <summary>
        /// One registry key per host and directory, with '/' kept out of the key's name.
        /// </summary>
        private static string KeyName(string host, string directory)
        {
            return Uri.EscapeDataString((host ?? string.Empty).ToLowerInvariant()) + "|" + Uri.EscapeDataString(directory ?? string.Empty);
        }
    }
}
