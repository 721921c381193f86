/*
 * Exposes the central logo image's resources-scheme URL as a string, built once when the class is
 * first initialized.
 */
using TELTATRO.CoreKit;
using System;

namespace TELTATRO.CloudApiKit.Helpers
{
    public static class CloudPaneResourceUrls
    {
        public static string CentralLogoImage = new Url(@"resources:Images/TorbeTraFlareOnlineIcon.png", UrlParseOptions.Default, UriKind.RelativeOrAbsolute).ToString();
    }
}
