using TELTATRO.CorePcl;
using System.IO;

namespace TELTATRO.ElasticPcl
{
  /// <summary>
  /// This class provides the serialization tool with necessary config flags and paths
  /// to help with serialization to a target output folder.
  /// </summary>
  public class ElasticTargetOutputConfigSettings : IElasticSerializerSettings
  {
    /// <summary>
    /// Root output folder of the target
    /// </summary>
    /// <value>
    /// All content, microcontent and search data folders are located below this path
    /// </value>
    public Url TargetOutputFolder
    {
      get; private set;
    }

    public string TargetName
    {
      get; private set;
    }

    /// <summary>
    /// Bulk send chunk size
    /// </summary>
    /// <value>
    /// Targets are indexed in chunks using this value as the
    /// chunk size.
    /// </value>
    public int SearchDatabaseChunkSize
    {
      get;
      set;
    }

    /// <summary>
    /// This exposes SearchDatabaseChunkSize through the serializer interface. It is 0 unless it is
    /// set.
    /// </summary>
    public int ChunkSize
    {
      get
      {
        return this.SearchDatabaseChunkSize;
      }
    }

		// flag to detemine if we should move index to content folder (in the root of the target folder)
		public bool MoveOutputContentToRoot { get; set; }

    // tells if we need to change file names to LowerCamelCase to lowercase; some browsers are fine with it some aren't
    public bool MakeFileLowercased { get; set; }

    // enables the use of CustomTopicFileExtension for topic files
    public bool UseCustomTopicFileExtension
    {
      get { return this._useCustomTopicFileExtension; }
      set { this._useCustomTopicFileExtension = value; }
    }

		// custom content topic extension, default .htm
    public string CustomTopicFileExtension
    {
      get { return this._customTopicFileExtension; }
      set { this._customTopicFileExtension = value; }
    }

    public string TopicFileExtension
    {
      get
      {
        // The custom extension applies only while UseCustomTopicFileExtension is true. Null or
        // empty falls back to FileExtensions.HtmlFile, not the Htm default held in the field.
        string value = (UseCustomTopicFileExtension) ? CustomTopicFileExtension : null;
        return string.IsNullOrEmpty(value) ? FileExtensions.HtmlFile : value;
      }
    }

		// destination folder for content files, relative to the target output folder
    public Url TargetOutputContentFolder
    {
      get
      {
        // An empty segment makes Path.Combine return the target folder itself, so content sits at
        // the root.
        string url = MoveOutputContentToRoot ? "" : "Content\\";

				// if the flag is set we change the Content folder to lower case
				if (MakeFileLowercased)
					url = url.ToLowerInvariant();

				return new Url(Path.Combine(TargetOutputFolder.ToFileSystemPath(), url));
      }
    }

		// this folder is used to send SSP files to frontend
		// currentlly, its placed in the root folder of everything
    public Url TargetOutputMicroContentFolder
    {
      get
      {
        // This folder name is lowercased the same way as Content, so both stay consistent when
        // MakeFileLowercased is set.
        string url = "MicroContent\\"; // hardcoded to relative target folder by design

				// if the flag is set we change the MicroContent folder to lower case
				if (MakeFileLowercased)
					url = url.ToLowerInvariant();
        return new Url(Path.Combine(TargetOutputFolder.ToFileSystemPath(),url));
      }
    }

		// all files saved here get uploaded remotely
    public Url TargetOutputESFolder
    {
			get
			{
			  return new Url(Path.Combine(this.TargetOutputFolder.ToFileSystemPath(), "ContentServices\\"));
			}
    }

		// destination folder for clean topic html needed by ElasticSearch for humanized narrative text in the index
		// by design we save it in the relative destination folder of the target
    public Url TargetOutputESCleanTopicsFolder
    {
      get
      {
			  return new Url(Path.Combine(this.TargetOutputESFolder.ToFileSystemPath(), "CleanTopics\\"));
      }
    }

		// destination folder data collected from HelpSystem.xml project input file
		// by design we save it in the relative destination folder of the target
    public Url TargetOutputESDataFolder
    {
      get
      {
			  return new Url(Path.Combine(this.TargetOutputESFolder.ToFileSystemPath(), "Data\\"));
      }
    }

    // project file for output project
    // target location is relative output folder and is a dependency of outside tools
		public Url TargetOutputHelpSystemXml
    {
      get
      {
			  return new Url(Path.Combine(this.TargetOutputESDataFolder.ToFileSystemPath(), "HelpSystem.xml"));
      }
    }

		// Topics information file
		public Url TargetOutputTopicsInfoXml
		{
			get
			{
				return new Url(Path.Combine(this.TargetOutputESDataFolder.ToFileSystemPath(), "Topics.xml"));
			}
		}

		// MicroContent information file
		public Url TargetOutputMicroContentInfoXml
		{
			get
			{
				return new Url(Path.Combine(this.TargetOutputESDataFolder.ToFileSystemPath(), "MicroContent.xml"));
			}
		}

		// destination folder for serialized data objects for Topics and Searches indexes
		// by design we save it in the relative destination folder of the target
		public Url TargetOutputESSerializedFolder
    {
      get
      {
			  return new Url(Path.Combine(this.TargetOutputESFolder.ToFileSystemPath(), "SerializedData\\"));
      }
    }

    // destination for zipped microcontent
		public Url DestFolder
    {
      get
      {
        // This is the same folder as TargetOutputESSerializedFolder, and DestMicroContentFolder
        // lies beneath it.
        return this.TargetOutputESSerializedFolder;
      }
    }

		// folder path within the zip destination folder for SSP json files
		public Url DestMicroContentFolder
    {
      get
      {
			return new Url(Path.Combine(this.TargetOutputESSerializedFolder.ToFileSystemPath(), "MicroContent\\")); 
      }
    }

    public ElasticTargetOutputConfigSettings(Url targetOutputFolder, string targetName)
    {
      this.TargetOutputFolder = targetOutputFolder;
      this.TargetName = targetName;
    }

		// default custom topic file extension
    private string _customTopicFileExtension = FileExtensions.HtmFile;

		// false by default
    private bool _useCustomTopicFileExtension = false;
  }
}
