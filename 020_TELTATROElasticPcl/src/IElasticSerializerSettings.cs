using TELTATRO.CorePcl;

namespace TELTATRO.ElasticPcl
{
  /// <summary>
  /// This interface provides the serialization tool with necessary config flags and paths
  /// to help with serialization to a target output folder.
  /// </summary>
  public interface IElasticSerializerSettings
  {
		// destination for zipped microcontent
    Url DestFolder
    {
      get;
    }

		// path for SSP json files within DestFolder for MicroContent serialization
    Url DestMicroContentFolder
    {
      get;
    }

    /// <summary>
    /// Number of documents sent per bulk request.
    /// </summary>
    int ChunkSize
    {
      get;
    }

		// moves the topic content to the root of the output folder opposed to the Content sub-folder
    bool MoveOutputContentToRoot
    {
      get;
    }

    // the name of the project
    string TargetName
    {
      get;
    }
  }
}
