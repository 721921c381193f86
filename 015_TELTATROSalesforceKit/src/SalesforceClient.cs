using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// The client of one Salesforce org: signs in on the login host (OAuth authorization code with
/// PKCE, refresh token, user name and password, or client credentials), reads the user's
/// identity, and then talks to the org's instance: the REST API (sobjects, knowledge management
/// article versions and translations, composite batches), the Bulk API 1.0 and, through
/// PartnerClient, the Partner SOAP API. A session that has expired is renewed once per call
/// (InvokeMethodAsync).
/// </summary>
public class SalesforceClient : WebRequestRoot
{
    /// <summary>
    /// The API version of every REST, Bulk and SOAP address (the composite batch items name it
    /// too, see MultiRecordBatchRequestItem.Version).
    /// </summary>
    private const string ApiVersion = "38.0";

    /// <summary>
    /// The consumer key of the connected app the product signs in as.
    /// </summary>
    private const string ConnectedAppClientId = "TorbeTraConnectForSalesforce";

    private string _refreshToken;
    private string _clientSecret;
    private string _clientCredentialsHost;
    private Action<string, string> _saveTokens;
    private SalesforcePartnerClient _partnerClient;

    public SalesforceClient()
    {
        Encoder = Codecs.Json;
    }

    /// <summary>
    /// Signs in on the sandbox login host rather than the production one.
    /// </summary>
    public bool IsSandbox { get; set; }

    /// <summary>
    /// The language the replies' texts are asked for in (Accept-Language), e.g. "en-us".
    /// </summary>
    public string Locale
    {
        get => CustomRequestHeaders.TryGetValue( "Accept-Language", out var locale ) ? locale : null;
        set
        {
            if ( string.IsNullOrEmpty( value ) )
            {
                CustomRequestHeaders.Remove( "Accept-Language" );
            }
            else
            {
                CustomRequestHeaders["Accept-Language"] = value;
            }
        }
    }

    public string ClientID { get; private set; } = ConnectedAppClientId;

    /// <summary>
    /// The tokens of the current session; set by every sign-in and renewal.
    /// </summary>
    public AuthToken AuthToken { get; private set; }

    /// <summary>
    /// The signed-in user, read from the identity address of the token.
    /// </summary>
    public IdentityResponse Identity { get; private set; }

    /// <summary>
    /// The Partner SOAP API of the org, at the identity's partner address.
    /// </summary>
    public SalesforcePartnerClient PartnerClient => _partnerClient ??= new SalesforcePartnerClient( this, Identity.Urls.Partner.Replace( "{version}", ApiVersion ) );

    /// <summary>
    /// The host users sign in on: login.salesforce.com, or test.salesforce.com for sandboxes.
    /// The settings SALESFORCE_LOGIN_HOST and SALESFORCE_SANDBOX_LOGIN_HOST (environment,
    /// "host[:port]") name another one.
    /// </summary>
    public static string GetLoginHost( bool isSandbox )
    {
        var host = Environment.GetEnvironmentVariable( isSandbox ? "SALESFORCE_SANDBOX_LOGIN_HOST" : "SALESFORCE_LOGIN_HOST" );
        if ( !string.IsNullOrEmpty( host ) )
        {
            return host;
        }

        return isSandbox ? "test.salesforce.com" : "login.salesforce.com";
    }

    private string TokenEndpoint => $"https://{_clientCredentialsHost ?? GetLoginHost( IsSandbox )}/services/oauth2/token";

    private string KnowledgeEndpoint( string kind, string id = null ) => $"knowledgeManagement/articleVersions/{kind}" + ( id == null ? string.Empty : "/" + Uri.EscapeDataString( id ) );

    private static string Path( string sobject, string id = null ) => $"sobjects/{Uri.EscapeDataString( sobject )}/" + ( id == null ? string.Empty : Uri.EscapeDataString( id ) );

    private string BulkEndpoint( string path ) => $"{AuthToken.InstanceUrl.GetLeftPart( UriPartial.Authority )}/services/async/{ApiVersion}/{path}";

    public override IAsyncWebRequestMethod CreateAsyncMethod( WebRequestEndpoint e, string m )
    {
        return new SalesforceAsyncWebRequestMethod { RequestEndpoint = e, Method = m };
    }

    #region Sign-in

    /// <summary>
    /// Redeems an authorization code (PKCE) for tokens and signs in with them.
    /// </summary>
    public async Task<AuthToken> GetAuthTokenFromCodeAsync( string code, string redirectUri, string codeVerifier )
    {
        await RequestTokenAsync( new Dictionary<string, string>
        {
            ["grant_type"] = "authorization_code",
            ["code"] = code,
            ["client_id"] = ClientID,
            ["redirect_uri"] = redirectUri,
            ["code_verifier"] = codeVerifier
        } );
        return AuthToken;
    }

    /// <summary>
    /// Signs in with a refresh token (as Login stored it); saveTokens gets the identity address
    /// and the refresh token whenever the server hands out a new refresh token.
    /// </summary>
    public async Task InitializeAsync( string refreshToken, Action<string, string> saveTokens )
    {
        _refreshToken = refreshToken;
        _saveTokens = saveTokens;
        await RefreshAsync();
    }

    /// <summary>
    /// Signs in with a user name and password.
    /// </summary>
    public Task InitializeAsync( string user, string password )
    {
        return RequestTokenAsync( new Dictionary<string, string>
        {
            ["grant_type"] = "password",
            ["client_id"] = ClientID,
            ["username"] = user,
            ["password"] = password
        } );
    }

    /// <summary>
    /// Signs in as a connected app of the org at host (its own "My Domain" host).
    /// </summary>
    public Task InitializeWithClientCredentialsAsync( string host, string clientId, string clientSecret )
    {
        _clientCredentialsHost = host;
        ClientID = clientId;
        _clientSecret = clientSecret;
        return RequestClientCredentialsTokenAsync();
    }

    /// <summary>
    /// Raised with each revocation as it starts (a logout revokes in the background, unawaited),
    /// so that the program can wait for it to end.
    /// </summary>
    public static event Action<Task> Revoking;

    /// <summary>
    /// Revokes a refresh token (and the sessions made with it).
    /// </summary>
    public Task RevokeTokenAsync( string refreshToken )
    {
        Task revoke = this[$"https://{GetLoginHost( IsSandbox )}/services/oauth2/revoke"][Requests.POST].InvokeAsync<object>( new FormUrlEncodedContent( new Dictionary<string, string> { ["token"] = refreshToken } ) );
        Revoking?.Invoke( revoke );
        return revoke;
    }

    private Task RequestClientCredentialsTokenAsync()
    {
        return RequestTokenAsync( new Dictionary<string, string>
        {
            ["grant_type"] = "client_credentials",
            ["client_id"] = ClientID,
            ["client_secret"] = _clientSecret
        } );
    }

    private async Task RefreshAsync()
    {
        var token = await RequestTokenAsync( new Dictionary<string, string>
        {
            ["grant_type"] = "refresh_token",
            ["client_id"] = ClientID,
            ["refresh_token"] = _refreshToken
        } );

        if ( !string.IsNullOrEmpty( token.RefreshToken ) && token.RefreshToken != _refreshToken )
        {
            _refreshToken = token.RefreshToken;
            _saveTokens?.Invoke( token.IdLiteral, token.RefreshToken );
        }
    }

    /// <summary>
    /// Asks the token endpoint for a session, then reads the identity and points the REST
    /// calls at the session's instance.
    /// </summary>
    private async Task<AuthToken> RequestTokenAsync( Dictionary<string, string> form )
    {
        var token = await this[TokenEndpoint][Requests.POST].InvokeAsync<AuthToken>( new FormUrlEncodedContent( form ) );
        _refreshToken ??= token.RefreshToken;
        AuthToken = token;
        Token = token.AccessToken;
        CustomRequestHeaders["X-SFDC-Session"] = token.AccessToken;
        Root = new Url( $"{token.InstanceUrl.GetLeftPart( UriPartial.Authority )}/services/data/v{ApiVersion}/" );
        Identity = await this[token.IdLiteral][Requests.GET].InvokeAsync<IdentityResponse>();
        return token;
    }

    /// <summary>
    /// Runs a call; when the session has expired it is renewed (refresh token or client
    /// credentials) and the call runs once more, building its request anew.
    /// </summary>
    public async Task<T> InvokeMethodAsync<T>( Func<Task<T>> method )
    {
        try
        {
            return await method();
        }
        catch ( Exception e ) when ( IsSessionExpired( e ) && ( _refreshToken != null || _clientSecret != null ) )
        {
            if ( _clientSecret != null )
            {
                await RequestClientCredentialsTokenAsync();
            }
            else
            {
                await RefreshAsync();
            }

            return await method();
        }
    }

    private Task InvokeMethodAsync( Func<Task> method )
    {
        return InvokeMethodAsync<object>( async () =>
        {
            await method();
            return null;
        } );
    }

    private static bool IsSessionExpired( Exception e )
    {
        return e is HttpWebException web && web.ResponseMessage?.StatusCode == HttpStatusCode.Unauthorized
            || e is FaultException && e.Message.Contains( "INVALID_SESSION_ID" );
    }

    #endregion

    #region REST sobjects

    public Task<TRes> CreateObjectAsync<TRes, TReq>( string sobject, TReq request )
    {
        return InvokeMethodAsync( () => this[Path( sobject )][Requests.POST].InvokeAsync<TRes, TReq>( request ) );
    }

    public Task UpdateObjectAsync<TReq>( string sobject, string id, TReq request )
    {
        return InvokeMethodAsync( () => this[Path( sobject, id )][Requests.PATCH].InvokeAsync<object, TReq>( request ) );
    }

    public Task<T> GetObjectAsync<T>( string sobject, string id )
    {
        return InvokeMethodAsync( () => this[Path( sobject, id )][Requests.GET].InvokeAsync<T>() );
    }

    /// <summary>
    /// Runs up to 25 sub-requests in one composite batch.
    /// </summary>
    public Task<MultiRecordBatchResponse<Dictionary<string, string>>> RequestBatchAsync( MultiRecordBatchRequest request )
    {
        return InvokeMethodAsync( () => this["composite/batch"][Requests.POST].InvokeAsync<MultiRecordBatchResponse<Dictionary<string, string>>, MultiRecordBatchRequest>( request ) );
    }

    #endregion

    #region Knowledge management

    /// <summary>
    /// Makes a draft version of a knowledge article (its master language).
    /// </summary>
    public Task<Article> NewArticleVersionAsync( string knowledgeArticleId )
    {
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "masterVersions" )][Requests.POST].InvokeAsync<Article, ArticleSpec>( new ArticleSpec { ArticleId = knowledgeArticleId } ) );
    }

    public Task<Dictionary<string, object>> GetArticleVersionAsync( string versionId )
    {
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "masterVersions", versionId )][Requests.GET].InvokeAsync<Dictionary<string, object>>() );
    }

    public Task PublishArticleAsync( string versionId )
    {
        return SetPublishStatusAsync( versionId, SalesforceFileTransporter.PublishStatus.Online );
    }

    public Task ArchiveArticleAsync( string versionId )
    {
        return SetPublishStatusAsync( versionId, SalesforceFileTransporter.PublishStatus.Archived );
    }

    private Task SetPublishStatusAsync( string versionId, SalesforceFileTransporter.PublishStatus status )
    {
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "masterVersions", versionId )][Requests.PATCH].InvokeAsync<object, PublishConfiguration>( new PublishConfiguration { PublishStatus = status } ) );
    }

    public Task DeleteArticleVersionAsync( string versionId )
    {
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "masterVersions", versionId )][Requests.DELETE].InvokeAsync() );
    }

    /// <summary>
    /// Makes a draft translation of an article into a language.
    /// </summary>
    public Task<TranslationData> SubmitTranslationAsync( string articleId, string language )
    {
        var submission = new TranslationSubmission
        {
            ArticleId = articleId,
            Assignments = new[] { new TranslationAssignment { Language = language } }
        };
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "translations" )][Requests.POST].InvokeAsync<TranslationData, TranslationSubmission>( submission ) );
    }

    public Task<Dictionary<string, object>> GetTranslationAsync( string versionId )
    {
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "translations", versionId )][Requests.GET].InvokeAsync<Dictionary<string, object>>() );
    }

    /// <summary>
    /// Marks a translation complete, which publishes it.
    /// </summary>
    public Task SetTranslationCompletionStatusAsync( string versionId, bool complete )
    {
        return InvokeMethodAsync( () => this[KnowledgeEndpoint( "translations", versionId )][Requests.PATCH].InvokeAsync<object, TranslationCompletion>( new TranslationCompletion { Complete = complete } ) );
    }

    #endregion

    #region Bulk API 1.0

    public Task<BulkJobInfo> CreateBulkJobAsync( string sobject, OperationEnum operation, ContentType contentType, string externalIdFieldName )
    {
        var request = new BulkJobRequestEx { ObjectName = sobject, Operation = operation, ContentType = contentType, ExternalIdFieldName = externalIdFieldName };
        return InvokeMethodAsync( () => this[BulkEndpoint( "job" )][Requests.POST].InvokeAsync<BulkJobInfo, BulkJobRequestEx>( request ) );
    }

    /// <summary>
    /// Adds a batch (for ZIP_JSON, a zip holding request.txt) to a job.
    /// </summary>
    public Task<BulkBatchInfo> CreateBulkBatchAsync( string jobId, byte[] data, ContentType contentType )
    {
        return InvokeMethodAsync( () =>
        {
            var content = new ByteArrayContent( data );
            content.Headers.ContentType = new MediaTypeHeaderValue( contentType == ContentType.ZippedJson ? "zip/json" : "application/json" );
            return this[BulkEndpoint( $"job/{Uri.EscapeDataString( jobId )}/batch" )][Requests.POST].InvokeAsync<BulkBatchInfo>( content );
        } );
    }

    public Task<BulkJobInfo> GetBulkJobInfoAsync( string jobId )
    {
        return InvokeMethodAsync( () => this[BulkEndpoint( $"job/{Uri.EscapeDataString( jobId )}" )][Requests.GET].InvokeAsync<BulkJobInfo>() );
    }

    /// <summary>
    /// The results of a batch's records, in the order of the records.
    /// </summary>
    public Task<List<BulkBatchResult>> GetBulkBatchResultAsync( string jobId, string batchId )
    {
        return InvokeMethodAsync( () => this[BulkEndpoint( $"job/{Uri.EscapeDataString( jobId )}/batch/{Uri.EscapeDataString( batchId )}/result" )][Requests.GET].InvokeAsync<List<BulkBatchResult>>() );
    }

    #endregion
}
