using System.Collections.Generic;
using System.IO;

namespace TELTATRO.ElasticPcl
{
  // Represents output paths for a target for an index
  public class ElasticTargetConfigSettings
  {

    // index we are applying the settings paths and ES settings to
    public string Index
    {
      get;
      private set;
    }

    // root directory path where target and index directories are located 
    public string RootDirectory
    {
      get;
      private set;
    }

    // per index target path
    public string IndexDirectory
    {
      // If Index is an absolute path, Path.Combine discards RootDirectory.
      get { return Path.Combine(this.RootDirectory, this.Index); }
    }

    // per index target ElasticSearch path
    public string IndexESDirectory
    {
      // The trailing separators mean later Path.Combine calls append the next segment inside this
      // folder. For example, root\index\ContentServices\Data\Synonyms.txt.
      get { return Path.Combine(this.IndexDirectory, "ContentServices/"); }
    }

    // per index target ElasticSearch serialized data
    public string IndexESDataDirectory
    {
      get { return Path.Combine(this.IndexESDirectory, "Data/"); }
    }

    // per index target Synonym file path
    public string SynonymsFile
    {
      get { return Path.Combine(this.IndexESDataDirectory, "Synonyms.txt"); }
    }

    // per index target StopWord file path
    public string StopWordsFile
    {
      get { return Path.Combine(this.IndexESDataDirectory, "StopWords.txt"); }
    }

    // per index target path to the project file produced by the output
    public string IndexESDataHelpSystemXml
    {
      get { return Path.Combine(this.IndexESDataDirectory, "HelpSystem.xml"); }
    }

    // per index target ElasticSearch serialized data
    public string IndexESSerializedDataDirectory
    {
      get { return Path.Combine(this.IndexESDirectory, "SerializedData/"); }
    }

    // per index target ElasticSearch serialized micro content data
    public string IndexESSerializedMicroContentsDirectory
    {
      get { return Path.Combine(this.IndexESSerializedDataDirectory, "MicroContent/"); }
    }

    // per index target ElasticSearch settings for our search (partial or full, number of highlights, etc.)
    public ElasticSearchSettings SearchSettings
    {
      get;
      private set;
    }

    // initialize the ES settings for a targetoutput folder where the index has been uploaded or built
    public ElasticTargetConfigSettings(string rootDirectory, string index)
    {
      // assign root directory and index
      this.RootDirectory = rootDirectory;
      this.Index = index;

      // parse HelpSystem.xml if there is one
      this.SearchSettings = ElasticSearchSettings.GetSearchSettings(this.IndexESDataHelpSystemXml);
      // SearchSettings stays null when HelpSystem.xml is absent or incomplete, and then no
      // resource lists are loaded.
      if (this.SearchSettings != null)
      {
        // parse synonyms.txt file if there is one
        this.SearchSettings.SynonymsFile = File.Exists(this.SynonymsFile) ? this.SynonymsFile : string.Empty;
        // An empty SynonymsFile path parses to an empty list, so HasSynonyms becomes false.
        this.SearchSettings.SynonymsList = ElasticTargetConfigSettings.ParseResourceFile(this.SearchSettings.SynonymsFile);

        // parse stopWords.txt file if there is one
        this.SearchSettings.StopWordsFile = File.Exists(this.StopWordsFile) ? this.StopWordsFile : string.Empty;
        this.SearchSettings.StopWordsList = ElasticTargetConfigSettings.ParseResourceFile(this.SearchSettings.StopWordsFile);
      }
    }

		/// <summary>
		/// Returns an empty list for a missing path or an empty string. Otherwise every line
		/// becomes one entry, including blank lines and duplicates.
		/// </summary>
		public static List<string> ParseResourceFile(string resourcePath)
		{
			List<string> result = new List<string>();
			if (!File.Exists(resourcePath))
			{
				return result;
			} 
		  else
			{
				string[] array = File.ReadAllLines(resourcePath);
				if (array != null)
				{
					result = new List<string>(array);
				}
				return result;
			}
		}
  }
}
