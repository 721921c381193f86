/*
 * Works out and caches the output locations of one publisher target for a single language.
 * RootFolder, OutputFile and IndexFile each compute their value on first access. ContentFileSystem
 * reads all three, so its first access can load the output file and can throw if the generated
 * output is missing. It builds a FileSystem whose evaluator leaves out skin, data and
 * micro-content folders, the index file and its _CSH sibling, and the search pages. Nothing resets
 * the cached values, so a rebuilt target needs a new instance.
 */
using System;
using System.Linq;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;

namespace TELTATRO.MitaFen
{
    /// <summary>
    /// The generated output of a publisher's target for a single language.
    /// </summary>
    public class LanguageOutputData
    {
        /// <summary>
        /// A null field means the value has not been computed yet. A lookup that yields null is
        /// retried on the next access.
        /// </summary>
        private IUrl _rootFolder;
        private ICatapultTargetOutputFile _outputFile;
        private string _indexFile;
        private FileSystem _contentFileSystem;

        public LanguageOutputData(Publisher publisher, string language)
        {
            Publisher = publisher;
            Language = language;
        }

        public Publisher Publisher { get; private set; }

        public string Language { get; private set; }

        public IUrl RootFolder
        {
            get
            {
                // With a null Language the root is the target output folder itself; with "de" it
                // becomes OutputFolder/de.
                if (_rootFolder == null)
                {
                    _rootFolder = Publisher.Target.OutputFolder;
                    if (Language != null)
                    {
                        _rootFolder = _rootFolder.AddFolder(Language);
                    }
                }
                return _rootFolder;
            }
        }

        public ICatapultTargetOutputFile OutputFile
        {
            get
            {
                if (_outputFile == null)
                {
                    _outputFile = Publisher.Target.LoadOutputFile(Language);
                }
                return _outputFile;
            }
        }

        public string IndexFile
        {
            get
            {
                // Only WebHelp2 and CleanXHTML targets get an index file. For any other type this
                // returns null.
                if (_indexFile == null
                    && (Publisher.Target.Type == "WebHelp2" || Publisher.Target.Type == "CleanXHTML"))
                {
                    IUrl generated = OutputFile?.GeneratedTarget;
                    if (generated == null || !generated.DoesFileExist())
                    {
                        throw new Exception(S.Get(11, "Failed to load generated output. Try rebuilding the target."));
                    }
                    // Stored relative to the target output folder, not to RootFolder. The content
                    // file system rebuilds the absolute URL from the same folder.
                    _indexFile = generated.ToRelative(Publisher.Target.OutputFolder).ToString();
                }
                return _indexFile;
            }
        }

        public FileSystem ContentFileSystem
        {
            get
            {
                if (_contentFileSystem == null)
                {
                    // Excluded folders sit under RootFolder, so each language gets its own
                    // MicroContent, Data and Skins exclusions.
                    _contentFileSystem = new FileSystem();
                    foreach (string excludedFolder in new[] { "MicroContent", "Data", "Skins" })
                    {
                        _contentFileSystem.ExcludeFolders.Add(RootFolder.AddFolder(excludedFolder).ToUrl());
                    }

                    UrlDictionary excludeFiles = new UrlDictionary();
                    Url indexUrl = new Url(Publisher.Target.OutputFolder, IndexFile);
                    excludeFiles.AddUnique(indexUrl);
                    // Adds a sibling of the index file named from its base name plus _CSH, keeping
                    // its extension.
                    excludeFiles.AddUnique(indexUrl.ToFolder().AddFile(indexUrl.NameWithoutExtension + "_CSH." + indexUrl.Extension).ToUrl());

                    // Falls back to "htm" when there is no output file or it has no custom topic
                    // extension.
                    string searchFile = "Search." + (OutputFile?.CustomTopicFileExtension ?? "htm");
                    excludeFiles.AddUnique(new Url(RootFolder, searchFile));
                    excludeFiles.AddUnique(new Url(RootFolder.AddFolder("Content"), searchFile));

                    // The evaluator returns true for files to keep. It closes over excludeFiles,
                    // so the set is fixed once built.
                    _contentFileSystem.Evaluator = url => !excludeFiles.Contains<IUrl>(url);
                }
                return _contentFileSystem;
            }
        }

        /// <summary>
        /// Not cached: it reads OutputFile each time and falls back to FileExtensions.Topic.
        /// </summary>
        public string TopicFileExtensions => OutputFile?.CustomTopicFileExtension ?? FileExtensions.Topic;
    }
}
