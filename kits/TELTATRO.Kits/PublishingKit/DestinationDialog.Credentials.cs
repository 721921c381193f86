/*
 * Stores a host's user and password in the password safe under the credentials registry, filed
 * with the dialog's Directory.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    public partial class DestinationDialog
    {
        public void SaveCredentials(string host, string user, string password)
        {
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, _credentialsRegistry);
            // Loaded before adding, so the save writes back what was already stored along with the
            // new entry.
            safe.Load();
            safe.AddCredential(host, Directory, user, password);
            safe.Save();
        }
    }
}
