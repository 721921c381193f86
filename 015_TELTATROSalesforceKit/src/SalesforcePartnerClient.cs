/*
 * Wraps the Salesforce Partner SOAP service with one async method per operation used. Each method
 * builds a request that carries a session header from the SalesforceClient's access token and call
 * options with its client ID, plus locale options for describe calls. It then awaits the proxy
 * call and returns only the response's result. The proxy call is handed to
 * Client.InvokeMethodAsync as a delegate rather than awaited directly, so every request runs
 * through that method. The SalesforceClient must hold an access token before any call, since the
 * header reads it.
 */
namespace TELTATRO.SalesforceKit
{
    using System;
    using System.Threading.Tasks;
    using System.ServiceModel;
    using TELTATRO.CatapultProjectKit;
    using TELTATRO.WcfKit;
    using Salesforce.Partner;

    public class SalesforcePartnerClient
    {
        private SalesforceClient Client { get; set; }

        /// <summary>
        /// Proxy for the SOAP endpoint, created once per instance from the URI given to the
        /// constructor.
        /// </summary>
        private Soap ServiceClient { get; set; }

        public SalesforcePartnerClient(SalesforceClient client, string uri)
        {
            Client = client;
            ServiceClient = ServiceClientFactory.CreateServiceClient<Soap>(nameof(SalesforcePartnerClient), uri);
        }

        /// <summary>
        /// Called inside each delegate, so the token is read when the delegate runs, not when the
        /// public method is called.
        /// </summary>
        public SessionHeader CreateSessionHeader() => new SessionHeader()
        {
            sessionId = Client.AuthToken.AccessToken
        };

        public CallOptions CreateCallOptions() => new CallOptions() { client = Client.ClientID };

        /// <summary>
        /// Every caller here passes no language, so the language element is left null.
        /// </summary>
        public LocaleOptions CreateLocaleOptions(string language = null) => new LocaleOptions() { language = language };

        /// <summary>
        /// Salesforce returns one DeleteResult per id.
        /// </summary>
        public Task<DeleteResult[]> DeleteAsync(string[] ids)
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.deleteAsync(new deleteRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                ids = ids
            })).result);
        }

        /// <summary>
        /// The object type names limit the described groups to those associated with these types.
        /// </summary>
        public Task<DescribeDataCategoryGroupResult[]> DescribeDataCategoryGroupsAsync(string[] sObjectType)
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.describeDataCategoryGroupsAsync(new describeDataCategoryGroupsRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                LocaleOptions = CreateLocaleOptions(),
                sObjectType = sObjectType
            })).result);
        }

        /// <summary>
        /// With topCategoriesOnly true, Salesforce describes only each group's top-level categories
        /// rather than the full tree.
        /// </summary>
        public Task<DescribeDataCategoryGroupStructureResult[]> DescribeDataCategoryGroupStructuresAsync(DataCategoryGroupSobjectTypePair[] pairs, bool topCategoriesOnly)
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.describeDataCategoryGroupStructuresAsync(new describeDataCategoryGroupStructuresRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                LocaleOptions = CreateLocaleOptions(),
                pairs = pairs,
                topCategoriesOnly = topCategoriesOnly,
            })).result);
        }

        public Task<DescribeGlobalResult> DescribeGlobalAsync()
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.describeGlobalAsync(new describeGlobalRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
            })).result);
        }

        public Task<KnowledgeSettings> DescribeKnowledgeSettingsAsync()
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.describeKnowledgeSettingsAsync(new describeKnowledgeSettingsRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                LocaleOptions = CreateLocaleOptions()
            })).result);
        }

        /// <summary>
        /// sObjectType is the API name of a single object type.
        /// </summary>
        public Task<DescribeSObjectResult> DescribeSObjectAsync(string sObjectType)
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.describeSObjectAsync(new describeSObjectRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                LocaleOptions = CreateLocaleOptions(),
                sObjectType = sObjectType
            })).result);
        }

        public Task<GetUserInfoResult> GetUserInfoAsync()
        {
            return Client.InvokeMethodAsync<GetUserInfoResult>(async () => (await ServiceClient.getUserInfoAsync(new getUserInfoRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
            })).result);
        }

        /// <summary>
        /// A result may hold only the first batch of records; when it is not done, pass its
        /// queryLocator to QueryMoreAsync for the next batch.
        /// </summary>
        public Task<QueryResult> QueryAsync(string queryString)
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.queryAsync(new queryRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                queryString = queryString
            })).result);
        }

        /// <summary>
        /// Takes the queryLocator from a previous QueryAsync or QueryMoreAsync result.
        /// </summary>
        public Task<QueryResult> QueryMoreAsync(string queryLocator)
        {
            return Client.InvokeMethodAsync(async () => (await ServiceClient.queryMoreAsync(new queryMoreRequest()
            {
                SessionHeader = CreateSessionHeader(),
                CallOptions = CreateCallOptions(),
                queryLocator = queryLocator
            })).result);
        }
    }
}
