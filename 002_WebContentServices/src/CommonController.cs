/*
 * Returns the content services version and build strings from shared settings, and renders the
 * Error view for errors.
 */
using System;

namespace Web.ContentServices
{
    public class CommonController : Microsoft.AspNetCore.Mvc.Controller
    {
        public string Version() => TELTATRO.ElasticPcl.ContentServicesSettings.Version;

        public string Build() => TELTATRO.ElasticPcl.ContentServicesSettings.Build;

        public Microsoft.AspNetCore.Mvc.IActionResult Error() => View();
    }
}
