using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// The object the sign-in's landing page calls (window.external in the browser): it turns the
    /// domain the user entered into the sign-in page to go to. Destinations derive from it to
    /// resolve their own domains.
    /// </summary>
    [ComVisible(true)]
    public class WebAuthenticationControlScriptObject
    {
        public WebAuthenticationControl Control { get; set; }

        /// <summary>
        /// Keeps the entered domain, puts it in place of the sign-in's domain and returns the
        /// authorization page on it.
        /// </summary>
        public virtual Task<string> UpdateDomain(string domain)
        {
            Control.EnteredDomain = domain;
            Control.Substitute(Control.AuthorizationUri.Domain, domain);
            return Task.FromResult(Control.AuthorizationUri.Uri.AbsoluteUri);
        }

        /// <summary>
        /// The landing page's form: the browser goes on to the page UpdateDomain names.
        /// </summary>
        public void SubmitDomain(string domain)
        {
            _ = Control.SubmitDomainAsync(domain);
        }
    }
}
