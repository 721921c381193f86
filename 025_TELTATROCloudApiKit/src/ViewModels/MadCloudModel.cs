using TELTATRO.CloudApiKit.Models.Identity;

namespace TELTATRO.CloudApiKit.ViewModels
{
    /// <summary>
    /// The signed-in user's data as the provider keeps it.
    /// </summary>
    public class MadCloudModel : IMadCloudModel
    {
        public UserModel User { get; set; }
    }
}
