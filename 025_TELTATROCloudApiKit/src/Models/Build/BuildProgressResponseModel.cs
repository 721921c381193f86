/*
 * Carries flags for a build's canceled and aborted state, along with the name of the user who
 * canceled it.
 */
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.Build
{
    public class BuildProgressResponseModel
    {
        public bool IsCanceled { get; set; }

        public bool IsAborted { get; set; }

        public string CanceledByUserName { get; set; }
    }
}
