/*
 * Supplies the credential error for the general settings page through IDataErrorInfo.
 * PasswordValidation is a placeholder property whose setter only raises a change notification.
 * That notification makes WPF query the indexer again, and the indexer reports invalid credentials
 * when the client's last failure was an HTTP 401 response.
 */
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CoreKit;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class GeneralImportSettingsPageViewModel : ImportWizardPageViewModel<ConfluenceImporterViewModel>, IDataErrorInfo
    {
        #region Initialization

        public GeneralImportSettingsPageViewModel(ImportWizardViewModel parent, PageType type, string name, string title) : base(parent, type, name, title)
        {
        }

        #endregion

        public object PasswordValidation
        {
            get { return null; }
            // The value is ignored; only the notification matters, because it makes bindings
            // re-query validation.
            set { OnPropertyChanged(nameof(PasswordValidation)); }
        }

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get { return Validate(columnName); }
        }

        public string Error
        {
            get
            {
                // Passing null makes Validate check every member.
                return Validate(null);
            }
        }

        #endregion

        private string Validate(string memberName)
        {
            if (memberName == null || memberName == nameof(PasswordValidation))
            {
                // A null client gives null == false, which is false, so no error is reported
                // before a connection attempt.
                if (Importer.Client?.HasConnection == false)
                {
                    var re = Importer.Client.LastException as ConfluenceClientResponseException;

                    if (re?.Response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return SharedStrings.InvalidCredentials;
                    }
                }
            }

            return null;
        }

        public void ValidatePassword()
        {
            // Called to refresh the password error display after a login attempt.
            PasswordValidation = null;
        }
    }
}
