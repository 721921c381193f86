using Nest;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELTATRO.ElasticPcl
{
	/// <summary>
	/// Wraps an ElasticClient for index checks, creation, mapping and settings updates, and
	/// reindexing. Async members report success as a bool.
	/// </summary>
	public interface ILegacyElasticClientWrapperPcl
  {
    /// <summary>
    /// Origin URL for all requests
    /// </summary>
    string Url
    {
      get;
    }

    /// <summary>
    /// Client for communicating with ElasticSearch
    /// </summary>
    ElasticClient Client
    {
      get;
    }

    /// <summary>
    /// Determine if by index name the index exists
    /// </summary>
    /// <param name="index">Index name (usually the version number)</param>
    /// <returns>True-exists, False-doesn't</returns>
    bool IndexExists(string index);

    /// <summary>
    /// Determine if the document type exists within the index
    /// </summary>
    /// <param name="index">Index name (usually the version number)</param>
    /// <param name="documentType">Document type</param>
    /// <returns>True-exists, False-doesn't</returns>
    bool DocumentTypeIndexExists(string index, DocumentType documentType);

		/// <summary>
		/// Creates the pipelines
		/// </summary>
    /// <returns>True-successful, False-not</returns>
    Task<bool> CreatePipelinesAsync();

    /// <summary>
    /// Create index and bulk insert topics from target OutputFolder
    /// </summary>
    /// <param name="searchSettings">ElasticSearch settings</param>
    /// <returns>True-successful, False-not</returns>
    Task<bool> CreateTargetIndexAsync(ElasticSearchSettings searchSettings);

    /// <summary>
    /// Update the index mapping with configured analyzers and types (used for initial set up)
    /// </summary>
    /// <param name="searchSettings">ES Settings used for elastic search</param>
    /// <returns>True-successful, False-not</returns>
    Task<bool> UpdateIndexTypeMappingAsync(ElasticSearchSettings searchSettings);

		/// <summary>
		/// Gets the index state
		/// </summary>
		/// <param name="index">Index to read the state of</param>
		/// <returns>Index state object</returns>
    Task<IndexState> GetIndexStateAsync(string index);

		/// <summary>
		/// Updates the index settings with analyzers, etc. used for updating index mapping and serializing new data
		/// </summary>
		/// <param name="searchSettings">ES Settings used for elastic search</param>
		/// <returns>True - successful</returns>
    Task<bool> UpdateIndexSettingsAsync(ElasticSearchSettings searchSettings);

    /// <summary>
    /// Generic document update
    /// </summary>
    /// <typeparam name="T">Document type</typeparam>
    /// <param name="searchSettings">ES Settings used for elastic search</param>
    /// <param name="topics">Documents to update</param>
    /// <returns>True-successful, False-not</returns>
    Task<bool> UpdateIndexAsync<T>(ElasticSearchSettings searchSettings, List<T> topics) where T : Document;

		/// <summary>
		/// Triggers complete search operation to update the index on any search related setting changes
		/// </summary>
		/// <returns>True-success, False-not</returns>
		Task<bool> UpdateTargetIndexAsync(ElasticSearchSettings searchSettings);

		/// <summary>
		/// Tells the backend to reindex all the content from a remote host
		/// </summary>
		/// <param name="index">Index to reindex</param>
		/// <param name="host">External host url</param>
		/// <returns>True-success, False-not</returns>
		Task<bool> ReindexFromRemoteAsync(string index, string host);
  }
}
