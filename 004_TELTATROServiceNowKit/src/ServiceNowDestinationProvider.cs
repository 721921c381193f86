using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;

namespace TELTATRO.ServiceNowKit
{
    /// <summary>
    /// Signs in to an instance with the OAuth password grant and stores the refresh token in the
    /// password safe.
    /// </summary>
    public class ServiceNowDestinationProvider : DestinationProvider, ILoginProvider
    {
        public override string DestinationType
        {
            get { return "servicenow"; }
        }

        public override string Name
        {
            get { return S.Get(109, "TorbeTra Connect for ServiceNow®"); }
        }

        public override bool SyncsWithCommonHost
        {
            get { return false; }
        }

        public override bool HasLogout
        {
            get { return true; }
        }

        public override IPluginLicenseController PluginLicenseController
        {
            get { return ServiceNowLicenseController.Shared; }
        }

        public static string ClientID
        {
            get
            {
                return "YOUR_CLIENT_ID";
            }
        }

        public static string ClientSecret
        {
            get
            {
                return "YOUR_CLIENT_SECRET";
            }
        }

        public static string Base64Id
        {
            get
            {
                // Client id and secret joined with ":" and Base64-encoded in UTF-8, the form HTTP
                // Basic authentication expects.
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientID + ":" + ClientSecret));
            }
        }

        public static string BasicAuth
        {
            get
            {
                return "Basic " + Base64Id;
            }
        }

        protected ServiceNowDestinationOptions Options
        {
            get; set;
        }

        public string Domain
        {
            get;
            set;
        }

        public string User
        {
            get;
            set;
        }
        
        public string Password
        {
            get;
            set;
        }

        public bool AllowAnonymousLogin
        {
            get
            {
                return false;
            }
        }

        public bool AnonymousLogin
        {
            get;
            set;
        }

        public IUrl ServerUrl
        {
            get;
            internal set;
        }

        public string Directory
        {
            get
            {
                return null;
            }
        }

        public string CredentialDirectory
        {
            get { return Directory; }
        }

        public object AuthenticationType
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Keeps the created control as Options; GetHostName and Login read it, and Login
        /// dereferences it without a null check.
        /// </summary>
        public override object CreateDestinationOptionsControl()
        {
            return Options = new ServiceNowDestinationOptions();
        }

        public override string GetHostName(bool isSandbox = false)
        {
            // The host comes from the saved instance URL when there is one, otherwise from a fixed
            // placeholder.
            if (!String.IsNullOrEmpty(Options?.ClickUrl))
                return new Url(Options.ClickUrl, UrlParseOptions.None, UriKind.RelativeOrAbsolute).Host;

            return "subdomain.service-now.com";
        }

        public override string GetPath()
        {
            return "oauth_token.do";
        }

        public override bool Login(object refw, IUserAssistant ua, string directory, Registry passwordRegistryRoot, bool isSandbox = false, bool isBasicLogin = false)
        {
            // A one-slot semaphore acts as a completion signal: it is taken before the worker
            // starts and released in its finally, so the second WaitOne below blocks until the
            // token request ends.
            Semaphore s = new Semaphore(1, 1);
            Exception exc = null;

            using (ClientSpecAndLoginDialog csld = new ClientSpecAndLoginDialog())
            {
                Url u = new Url(Options.ClickUrl, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
                // Takes the first host label (before any "." or port) as the instance name.
                string usr = !u.IsEmpty ? u.Host.Split('.', ':')[0] : String.Empty;

                csld.DefaultDomain = usr;

                if (csld.Run(Options) == DialogResult.OK)
                {
                    // Only the instance name is entered; the full address is always built as https
                    // with the instance host suffix (service-now.com).
                    this.ServerUrl = new Url("https://" + csld.Domain + DomainClientSpecControl.InstanceHostSuffix, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
                    // Saves scheme and host only, so the next login can suggest the same instance.
                    Options.ClickUrl = ServerUrl.Scheme + "://" + ServerUrl.Host;
                    this.User = csld.Username;
                    this.Password = csld.Password;

                    // Taken here and released only by the worker; on cancel it is never taken, and
                    // the method returns false without waiting.
                    s.WaitOne();

                    /* initialize access to get token */
                    new Thread(async () =>
                        {                            
                            ServiceNowClient snc = new ServiceNowClient()
                            {
                                Root = ServerUrl,
                                ExecContext = Options.Dialog.ExecContext
                            };

                            // Built from the client id and secret typed in the dialog, not from
                            // the static ClientID and ClientSecret.
                            string authorization64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(csld.ClientID + ":" + csld.ClientSecret));

                            snc.RequestHeaders[HttpRequestHeader.Authorization] = "Basic " + authorization64;
                            TokenRequestUri tru = new TokenRequestUri()
                            {
                                TokenRequestPayload = new ServiceNowPasswordTokenRequest()
                                {
                                    GrantType = "password",
                                    ClientId = csld.ClientID,
                                    ClientSecret = csld.ClientSecret,
                                    Username = this.User,
                                    Password = this.Password
                                }
                            };
                            try
                            {
                                // The token endpoint is posted as a form-encoded body, as the
                                // OAuth token request requires.
                                TokenResponse tr = (TokenResponse)await snc["oauth_token.do"][Requests.POST].InvokeAsync<TokenResponse>(tru.TokenRequestPayload.FormEncodedQuery);

                                if (tr != null)
                                {
                                    String token = tr.RefreshToken;
                                    snc.Token = tr.AccessToken;
                                    await snc.InitAsync(csld.ClientID, csld.ClientSecret, token);                                    
                                    PasswordSafe ps = new PasswordSafe(Publisher.SafeRegistryFolder, passwordRegistryRoot);
                                    ps.Load();
                                    // The refresh token is stored under the instance host as both
                                    // values of the credential, so later sessions can renew
                                    // without the password.
                                    ps.AddCredential(ServerUrl.Host, directory, token, token);
                                    ps.Save();
                                }
                                else
                                    exc = new Exception(S.Get(116, "Login was unsuccessful. This can be caused by a sleeping instance."));
                            }
                            catch (Exception ex)
                            {
                                string message;
                                // Known ServiceNow failures get their own messages; the versioning
                                // failure also appends the detail. Anything else becomes a generic
                                // request for new credentials.
                                if (ex is ServiceNowUnexpectedResponseException)
                                    message = ServiceNowUnexpectedResponseException.DefaultMessage;
                                else if(ex is ServiceNowVersioningCheckException)
                                    message = ServiceNowVersioningCheckException.DefaultMessage + "\n" + ex.Message;
                                else if (ex is ServiceNowUnscopedApiException)
                                    message = ServiceNowUnscopedApiException.DefaultMessage;
                                else
                                    message = S.Get(124, "Could not establish session, please supply new credentials.");

                                exc = new InvalidOperationException(message);
                            }
                            finally
                            {
                                // Released in finally so the waiting thread is freed on both
                                // success and failure.
                                s.Release();
                            }
                        }).Start();
                }
                else
                    return false;
            }

            s.WaitOne();

            // exc is written only by the worker, which has finished by this point because the wait
            // above has returned.
            if (exc != null)
            {
                (refw as Dialog).UA.ReportException(exc.Message);
                return false;
            }

            return true;
        }

        public void SupplyCredential(IUrl ctx, string usr, string pw)
        {
            User = usr;
            Password = pw;
        }

        public void SupplyCredential(IUrl ctx, string dom, string usr, string pw)
        {
            // The domain argument is ignored; the instance comes from the login dialog.
            SupplyCredential(ctx, usr, pw); // Don't use domain
        }
   }

    /// <summary>A class that represents a string manager for this assembly language agnostic strings.</summary>
    abstract class S : StringManager
    {
        /// <summary>This method gets a string for this assembly.</summary>
        /// <param name="id">The id of the string to retrieve. 0 is the name of the assembly file.</param>
        /// <param name="s">The value to set in the default case where the string id cannot be found. The default case occurs when the string ini file is missing.</param>
        /// <returns>The matching string for the current UI language.</returns>
        public static string Get(int id, string s) { return StringManager.Get(typeof(S), id, s); }

        /// <summary>This method gets a string for this assembly.</summary>
        /// <param name="langs">The languages to probe for in the given order. The first match ends the lookup.</param>
        /// <param name="id">The id of the string to retrieve. 0 is the name of the assembly file.</param>
        /// <param name="s">The value to set in the default case where the string id cannot be found. The default case occurs when the string ini file is missing.</param>
        /// <returns>The matching string for the current UI language.</returns>
        public static string Get(StringList langs, int id, string s) { return StringManager.Get(langs, typeof(S), id, s); }


        /// <summary>This method gets a string for this assembly.</summary>
        /// <param name="id">The id of the string to retrieve. 0 is the name of the assembly file.</param>
        /// <param name="s">The value to set in the default case where the string id cannot be found. The default case occurs when the string ini file is missing.</param>
        /// <returns>The matching string for the current UI language or no loc lang sting if no matching language value is found.</returns>
        public static string GetSL(int id, string s) { return StringManager.GetSL(typeof(S), id, s); }

        /// <summary>This method gets a string for this assembly that is keyed by its text.</summary>
        public static string _(string s) { return StringManager.Get(typeof(S), s); }
    }
}
