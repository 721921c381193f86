namespace TELTATRO.ZendeskKit
{
    using TELTATRO.CoreKit;

    using System.Threading.Tasks;

    /// <summary>
    /// The client's locale, attachment and label-association calls.
    /// </summary>
    public partial class ZendeskClient
    {
        /// <summary>
        /// The locales the help center is offered in, with its default one.
        /// </summary>
        [Endpoint("/api/v2/help_center/locales.json")]
        public Task<HelpCenterLocales> GetLocalesAsync()
        {
            var ep = GetEndpoint();
            return RetryAsync(() => this[ep][Requests.GET].InvokeAsync<HelpCenterLocales>());
        }

        /// <summary>
        /// The account's current ticketing locale.
        /// </summary>
        [Endpoint("/api/v2/locales/current.json")]
        public Task<LocaleEnvelope> GetLocaleAsync()
        {
            var ep = GetEndpoint();
            return RetryAsync(() => this[ep][Requests.GET].InvokeAsync<LocaleEnvelope>());
        }

        /// <summary>
        /// Uploads a file as a block (not inline) attachment, not yet tied to an article.
        /// </summary>
        public Task<Attachment> AddAttachmentAsync(IUrl item) => AddAttachmentAsync(item, false);

        [Endpoint("/api/v2/help_center/articles/attachments/{id}.json")]
        public Task DeleteAttachmentAsync(ulong id)
        {
            var ep = GetEndpoint(id);
            return RetryAsync(() => this[ep][Requests.DELETE].InvokeAsync());
        }

        /// <summary>
        /// Takes the label off the article (the label itself stays).
        /// </summary>
        [Endpoint("/api/v2/help_center/{locale}/articles/{articleId}/labels/{labelId}")]
        public Task DeleteLabelAssociationAsync(ulong articleId, string locale, ulong labelId)
        {
            var ep = GetEndpoint(articleId, locale, labelId);
            return RetryAsync(() => this[ep][Requests.DELETE].InvokeAsync());
        }
    }
}
