/*
 * Contract for a bindable model that holds a user, that user's licenses and projects, and the
 * current selection of each. PropertyChanged and ExecutePropertyChanged let an implementer notify
 * a view when one of these properties changes.
 */
namespace TELTATRO.CloudApiKit.Interfaces
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using TELTATRO.CloudApiKit.Models.Identity;
    using TELTATRO.CloudApiKit.Models.License;
    using TELTATRO.CloudApiKit.Models.Project;

    public interface IImportMadCloudModel
    {
        UserModel User { get; set; }

        ObservableCollection<LicenseSimpleModel> UserLicenses { get; set; }

        LicenseSimpleModel SelectedLicense { get; set; }

        ObservableCollection<ProjectSimplifiedWithTeamAndUserModel> UserProjects { get; set; }

        ProjectSimplifiedWithTeamAndUserModel SelectedProject { get; set; }

        event PropertyChangedEventHandler PropertyChanged;

        void ExecutePropertyChanged(string propChanged);
    }
}
