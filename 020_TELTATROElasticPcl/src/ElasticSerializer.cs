/*
 * Selects which files under the topic and micro-content output folders are indexed, turns them
 * into Topic and MicroContent records, and writes those records as size-bounded JSON chunk files.
 * Per-document metadata comes from two info XML files, each loaded once on first use into a map
 * keyed by the relative Link URL of each node. SerializeTopics builds either full records
 * (ExtractModifiedFiles) or deletion markers (MarkRemovedFiles), then hands each list to
 * SerializeJson, which groups the records by file size. CreateChunk writes each group and records
 * in LogMapping which document paths each chunk file holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TELTATRO.CorePcl;
using TELTATRO.XmlPcl;
using Newtonsoft.Json;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TELTATRO.ElasticPcl
{
    public class ElasticSerializer
    {
        /// <summary>
        /// Cache of topic info nodes keyed by relative Link URL; null until TopicNodes is first
        /// read.
        /// </summary>
        private Dictionary<Url, XElement> _topicNodes;

        private Dictionary<Url, XElement> TopicNodes
        {
            get
            {
                // GetTopicNodes returns an empty map rather than null when the info file is
                // missing, so a missing file is checked only once and not on every access.
                if (_topicNodes == null)
                {
                    _topicNodes = GetTopicNodes( TargetConfigSettings.TargetOutputTopicsInfoXml.ToFileSystemPath(), "/Topics/Topic" );
                }

                return _topicNodes;
            }
        }

        private Dictionary<Url, XElement> _microContentNodes;

        private Dictionary<Url, XElement> MicroContentNodes
        {
            get
            {
                if (_microContentNodes == null)
                {
                    _microContentNodes = GetTopicNodes( TargetConfigSettings.TargetOutputMicroContentInfoXml.ToFileSystemPath(),  "/MicroContents/MicroContent" );
                }

                return _microContentNodes;
            }
        }

        public ElasticTargetOutputConfigSettings TargetConfigSettings { get; private set; }
        public string TargetName { get; set; }

        /// <summary>
        /// The topic folder is yielded first, then the micro-content folder; Accepts requires a URL
        /// to sit under one of them.
        /// </summary>
        public IEnumerable<Url> IncludeFolders
        {
            get
            {
                yield return GetDocumentOutputFolder<Topic>();
                yield return GetDocumentOutputFolder<MicroContent>();
            }
        }

        /// <summary>
        /// The version of the C# Content Services (e.g. 1.2)
        /// </summary>
        private readonly Version _contentServicesVersion = new Version( 0, 0 );

        /// <summary>
        /// Logging for deleted documents
        /// Key -> Path to JSON file containing the removed document paths
        /// Value -> Removed document paths
        /// </summary>
        public Dictionary<Url, HashSet<Url>> LogMapping { get; } = new Dictionary<Url, HashSet<Url>>();

        /// <summary>
        /// contentServicesVersion only gates whether micro-content Scopes are read during
        /// extraction.
        /// </summary>
        public ElasticSerializer( ElasticTargetOutputConfigSettings targetConfigSettings, Version contentServicesVersion )
        {
            TargetConfigSettings = targetConfigSettings;
            _contentServicesVersion = contentServicesVersion;
        }

        /// <summary>
        /// Accepts a URL when its extension is a search-supported format or the topic extension and
        /// it lies under an include folder. Files listed in the topic info map must also be
        /// searchable and have either a clean copy or a non-XML supported extension. Listed micro
        /// contents need only be searchable. Files in the include folders that appear in neither
        /// map pass on extension and folder alone.
        /// </summary>
        public bool Accepts( Url url )
        {
            var topicExtension = TargetConfigSettings.TopicFileExtension;

            // File extensions for Search supported formats
            var validExtensions = FileExtensions.Union( FileExtensions.ESSupportedFormats, topicExtension );
            var accepts = url.HasExtensionIn( validExtensions ) && IncludeFolders.Any( x => x.IsPrefixOf( url ) );

            if (accepts && IsTopic( url ))
            {
                // Check searchable flag or the clean topics if searchable
                var relUrl = url.ToRelative( GetDocumentOutputFolder<Topic>() );
                accepts &= IsSearchable<Topic>( relUrl ) && ( HasCleanTopic( relUrl ) || relUrl.HasExtensionIn( FileExtensions.ESSupportedNonXmlFormats ) );
            }
            else if (accepts && IsMicroContent( url ))
            {
                // Check searchable flag
                var relUrl = url.ToRelative( GetDocumentOutputFolder<MicroContent>() );
                accepts &= IsSearchable<MicroContent>( relUrl );
            }

            return accepts;
        }

        private bool IsTopic( Url url )
        {
            return IsDocument<Topic>( url, TopicNodes );
        }

        private bool IsMicroContent( Url url )
        {
            return IsDocument<MicroContent>( url, MicroContentNodes );
        }

        /// <summary>
        /// True only when the URL lies under T's output folder and its path relative to that folder
        /// is a key in docMap.
        /// </summary>
        private bool IsDocument<T>( Url url, Dictionary<Url, XElement> docMap )
            where T : Document
        {
            // Check if it is a topic
            var docOutputUrl = GetDocumentOutputFolder<T>();
            if ( docOutputUrl.IsPrefixOf( url ) )
            {
                var relativeUrl = url.ToRelative( docOutputUrl );
                return docMap.ContainsKey( relativeUrl );
            }

            return false;
        }

        /// <summary>
        /// A document missing from the map, or a node without a Searchable attribute, counts as
        /// searchable. Attribute text other than a boolean makes Convert.ToBoolean throw
        /// FormatException.
        /// </summary>
        private bool IsSearchable<T>( Url relUrl ) where T : Document
        {
            if ( typeof(T) == typeof(MicroContent) ? MicroContentNodes.TryGetValue( relUrl, out var node ) : TopicNodes.TryGetValue( relUrl, out node ) )
            {
                var value = node.Attribute( "Searchable" )?.Value;
                if ( value is null )
                {
                    // If the searchable attribute is not present, the default value is true
                    return true;
                }

                return Convert.ToBoolean( value );
            }

            return true;
        }

        /// <summary>
        /// Looks for a file at the same relative path under the clean-topics folder.
        /// </summary>
        private bool HasCleanTopic( Url relUrl )
        {
            var clOutputTopicPath = TargetConfigSettings.TargetOutputESCleanTopicsFolder;
            clOutputTopicPath.AppendFile( relUrl.ToString() );

            return clOutputTopicPath.DoesFileExist();
        }

        /// <summary>
        /// Serialize the topics and placing the output json in the dest folder
        /// </summary>
        /// <param name="files">Files to be processed</param>
        /// <returns>The List with the output files</returns>
        public List<Url> SerializeTopics( List<Url> files, bool markForDeletion = false )
        {
            // Topic chunks go to DestFolder and micro-content chunks to DestMicroContentFolder.
            // Chunk numbering restarts at 0 for each list, and deletion chunks carry a "d-" infix,
            // so they get names distinct from regular chunks.
            var output = new List<Url>();

            SerializedContent serializedContent;
            if ( !markForDeletion )
            {
                serializedContent = ExtractModifiedFiles( files );
            }
            else
            {
                serializedContent = MarkRemovedFiles( files );
            }

            output.AddRange( SerializeJson( serializedContent.Topics, TargetConfigSettings.DestFolder, markForDeletion ) );
            output.AddRange( SerializeJson( serializedContent.MicroContents, TargetConfigSettings.DestMicroContentFolder, markForDeletion ) );

            return output;
        }

        /// <summary>
        /// Takes chunk size and target name from TargetConfigSettings.
        /// </summary>
        public List<Url> SerializeJson<T>( List<T> topics, Url destFolder, bool markForDeletion = false )
            where T : Document
        {
            return SerializeJson<T>( topics, destFolder, TargetConfigSettings, markForDeletion );
        }

        /// <summary>
        /// Reads ChunkSize and TargetName from the given settings, so callers can chunk with
        /// settings other than the target's own.
        /// </summary>
        public List<Url> SerializeJson<T>( List<T> topics, Url destFolder, IElasticSerializerSettings settings, bool markForDeletion = false )
            where T : Document
        {
            var chunkSize = settings.ChunkSize;
            var targetName = settings.TargetName;
            return SerializeJson<T>(topics, destFolder, targetName, chunkSize, markForDeletion );
        }

        /// <summary>
        /// Walks the documents in order and keeps a running byte total. A document that would push
        /// the total past chunkSize first flushes the pending group. Example with chunkSize 100 and
        /// sizes 40, 50, 30: 40 and 50 give a total of 90; 30 would make 120, so chunk 0 holds 40
        /// and 50, and 30 starts a new group written as chunk 1 at the end. A total exactly equal
        /// to chunkSize stays in the group. An empty list writes no files and returns an empty
        /// list.
        /// </summary>
        public List<Url> SerializeJson<T>( List<T> topics, Url destFolder, string targetName, int chunkSize, bool markForDeletion = false )
            where T : Document
        {
            // Number of the chunk
            var chunkNum                   = 0;
            long size                      = 0;
            var chunkPaths                 = new List<Url>();
            var documentsToSerializeInJson = new List<T>();
            var documentQueue              = new Queue<T>( topics );
            while ( documentQueue.Count > 0 )
            {
                var doc = documentQueue.Dequeue();
                // File to serialize is greater than chunk_size so it's process individually
                if ( doc.FileSize > chunkSize )
                {
                    documentsToSerializeInJson.Add( doc );
                    chunkPaths.Add( CreateChunk( documentsToSerializeInJson, destFolder, targetName, chunkNum++, markForDeletion ) );
                    size = 0;
                    documentsToSerializeInJson = new List<T>();
                }
                else
                {
                    // Pending documents are written as a group before the current document is
                    // added to a fresh group.
                    if ( size + doc.FileSize > chunkSize )
                    {
                        // if the files size exceed the maximum then serialize the partial chunk
                        chunkPaths.Add( CreateChunk( documentsToSerializeInJson, destFolder, targetName, chunkNum++, markForDeletion ) );
                        size = 0;
                        documentsToSerializeInJson = new List<T>();
                    }

                    size += doc.FileSize;
                    documentsToSerializeInJson.Add( doc );
                }
            }

            // Serialize the remaining files
            if ( documentsToSerializeInJson.Count > 0 )
            {
                chunkPaths.Add( CreateChunk( documentsToSerializeInJson, destFolder, targetName, chunkNum++, markForDeletion ) );
            }

            return chunkPaths;
        }

        public Url CreateChunk<T>( List<T> chunk, Url destFolder, string targetName, int fileNum, bool markForDeletion = false )
            where T : Document
        {
            // The name is the formatted index name, then "d-" for deletion batches, then the chunk
            // number, for example "<index>-3.json" or "<index>-d-3.json".
            var destFile     = $"{ElasticHelpers.FormatIndexName( targetName )}-{( markForDeletion ? "d-" : string.Empty )}{fileNum}.json";
            var chunkFileUrl = new Url( new Url( FileSystem.AcquireDirectory( destFolder.ToFileSystemPath() ) ) );
            chunkFileUrl.AppendFile( destFile );

            // The chunk is one indented JSON array of records, and WriteAllText replaces any file
            // already at that path.
            var json = JsonConvert.SerializeObject( chunk.ToArray(), Formatting.Indented );
            File.WriteAllText( chunkFileUrl.ToFileSystemPath(), json );

            // Each logged path is rebuilt from the document's output folder plus doc.Path and made
            // relative to TargetOutputFolder, so the log names files the same way for topics and
            // micro contents.
            var pathsToLog = new HashSet<Url>();
            var outputUrl = GetDocumentOutputFolder<T>();
            foreach ( var doc in chunk )
            {
                // Paths are currently prefixed with backslash (leftover usage from FAST)
                // We need to remove leading backslashes and substitute them with the output folder
                var path = new Url( outputUrl.ToFileSystemPath() + doc.Path );

                // Path should be relative to the JSON output folder
                path = path.ToRelative( TargetConfigSettings.TargetOutputFolder );
                pathsToLog.Add( path );
            }
            // Log
            if ( !LogMapping.ContainsKey( chunkFileUrl ) )
            {
                LogMapping.Add( chunkFileUrl, pathsToLog );
            }

            return chunkFileUrl;
        }

        /// <summary>
        /// Every Document type other than MicroContent, Topic included, maps to the content folder.
        /// </summary>
        private Url GetDocumentOutputFolder<T>()
            where T : Document
        {
            if ( typeof(T) == typeof(MicroContent) )
            {
                return TargetConfigSettings.TargetOutputMicroContentFolder;
            }

            return TargetConfigSettings.TargetOutputContentFolder;
        }

        private Url GetDocumentOutputFolder( Document doc )
        {
            if ( doc is MicroContent )
            {
                return GetDocumentOutputFolder<MicroContent>();
            }

            return GetDocumentOutputFolder<Topic>();
        }

        /// <summary>
        /// Skips files that no longer exist, sorts the rest into micro contents or topics by
        /// looking them up in MicroContentNodes, and drops any file not found in the matching info
        /// map. The local function only wraps this work.
        /// </summary>
        private SerializedContent ExtractModifiedFiles( List<Url> modifiedFiles )
        {
            SerializedContent SerializeSearchableContent()
            {
                var output = new SerializedContent();
                if ( modifiedFiles.Count > 0 )
                {
                    foreach ( var file in modifiedFiles )
                    {
                        if ( !file.DoesFileExist() )
                        {
                            // Deleted files will be processed by target handlers (too complicated to handle it in the generic serializer)
                            continue;
                        }

                        // A file that is not in MicroContentNodes is treated as a topic, and its
                        // path is then made relative to the content folder.
                        var isMicroContent = IsMicroContent( file );
                        var contentUrl     = new Url( file );
                        Document doc;
                        Dictionary<Url, XElement> nodeMap;
                        if (isMicroContent)
                        {
                            doc     = new MicroContent();
                            nodeMap = MicroContentNodes;
                        }
                        else
                        {
                            doc     = new Topic();
                            nodeMap = TopicNodes;
                        }

                        var relativeFile = contentUrl.ToRelative( GetDocumentOutputFolder( doc ) );
                        // Files with no node in the info map produce no record.
                        if ( nodeMap.TryGetValue( relativeFile, out var node ) )
                        {
                            if ( isMicroContent )
                            {
                                // The MicroContentNodes are loaded also for old C# ContentServices (< 1.1);
                                // In that case the MicroContent are topics without MicroContent metadata !
                                var phrasesNode = node.Element( "Phrases" );
                                if ( phrasesNode == null )
                                {
                                    continue;
                                }

                                // Phrases are trimmed and blank ones removed; a micro content with
                                // no remaining phrase is skipped.
                                var phrases = phrasesNode.Elements( "Phrase" )
                                                         .Select( phraseNode => phraseNode.Value.Trim() )
                                                         .Where( phrase => !String.IsNullOrWhiteSpace( phrase ) )
                                                         .ToList();
                                if ( phrases.Count == 0 )
                                {
                                    continue;
                                }
                                var mc     = (MicroContent)doc;

                                mc.Phrases     = phrases.Select( x => new MicroContentPhrase( x ) ).ToList();
                                mc.Feedback    = GetTopicPropertyBool( file, node, "Feedback" );
                                mc.Truncated   = GetTopicPropertyBool( file, node, "Truncated" );
                                mc.Source      = GetTopicProperty( file, node, "Source" );
                                mc.SourceTitle = GetTopicProperty( file, node, "SourceTitle" );
                                // Stylesheets stays null when the node has no Stylesheets element.
                                mc.Stylesheets = node.Element( "Stylesheets" )?
                                                        .Elements( "Stylesheet" )
                                                        .Select( styleNode => styleNode.Value.Trim() )
                                                        .Where( x => !String.IsNullOrWhiteSpace( x ) )
                                                        .ToList();
                                // Version comparison uses every component: 1.2.1 and 1.3 pass, but
                                // 1.2.0 does not, and neither does new Version(1, 2), whose unset
                                // build number ranks below 1.2.0.
                                if ( _contentServicesVersion > new Version( 1, 2, 0 ) )
                                {
                                    var scopes = GetTopicProperty( file, node, "Scopes" );
                                    if ( !string.IsNullOrEmpty( scopes ) )
                                    {
                                        // Splits on commas without trimming, so "a, b" gives "a"
                                        // and " b".
                                        mc.Scopes = scopes.Split( ',' );
                                    }
                                }

                                // The stored Html is the inner XML of the first element named body
                                // with no namespace, read from the original file.
                                var xmlDoc        = XDocument.Load( file.ToFileSystemPath() );
                                mc.Html = XNodeWrapper.GetInnerXml( xmlDoc.XPathSelectElement( "//body" ) );

                                // Make sure we don't add duplicates
                                if ( !output.MicroContents.Contains( mc ) )
                                {
                                    output.MicroContents.Add( mc );
                                }
                            }
                            else
                            {
                                // set the clean version as the topic to be indexed in case the it should and exists
                                var cleanTopicPath = TargetConfigSettings.TargetOutputESCleanTopicsFolder;
                                cleanTopicPath.AppendFile( relativeFile.ToFileSystemPath() );
                                if ( cleanTopicPath.DoesFileExist() )
                                {
                                    contentUrl = cleanTopicPath;
                                }
                                else if ( file.HasExtensionIn( TargetConfigSettings.TopicFileExtension ) )
                                {
                                    // XML file but has no ES Content, it must be C# Notranslate content
                                    continue;
                                }

                                var topic   = (Topic)doc;
                                // Title falls back to the file name without extension when
                                // RuntimeTopicTitle is missing.
                                topic.Title = GetTopicProperty( file, node, "RuntimeTopicTitle", file.GetNameWithoutExtension() );
                                topic.Description = GetTopicProperty( file, node, "TopicDescription" );
                                // Uses the PageRank attribute of the node, or 1 when it is missing
                                // or not a number.
                                topic.PageRank    = GetPageRank( node );

                                // Make sure we don't add duplicates
                                if ( !output.Topics.Contains( topic ) )
                                {
                                    output.Topics.Add( topic );
                                }
                            }

                            // Common properties for both Topics and MicroContents
                            doc.Path          = relativeFile.ToNormalizedPlainPathString();
                            doc.DateCreated   = file.GetCreationTime();
                            // FileSize is the raw byte count that SerializeJson chunks by; Content
                            // is base64, so a 300-byte file becomes 400 characters and the JSON
                            // files exceed the chunk size.
                            doc.FileSize      = file.TryGetByteSize();
                            // The hash comes from the same ToFileSystemPath form that
                            // AddRemovedDocument uses, so the deletion marker for a path carries
                            // the same HashId as its indexed record.
                            doc.HashId        = ElasticHelpers.GenerateHashId( relativeFile.ToFileSystemPath() );
                            doc.Content       = Convert.ToBase64String( File.ReadAllBytes( contentUrl.ToFileSystemPath() ) );
                        }
                    }
                }

                return output;
            }

            return SerializeSearchableContent();
        }

        /// <summary>
        /// Returns the trimmed attribute value, an empty string for an empty attribute, or
        /// defaultValue when the node or the attribute is missing.
        /// </summary>
        private static string GetTopicProperty( Url topicPath, XElement topicNode, string topicProp, string defaultValue = null )
        {
            if ( topicNode != null && topicNode.Attribute( topicProp ) != null )
            {
                return topicNode.Attribute( topicProp )?.Value?.Trim();
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns defaultValue when the node or the attribute is missing; any other text than a
        /// boolean throws FormatException.
        /// </summary>
        private static bool GetTopicPropertyBool( Url topicPath, XElement topicNode, string topicProp, bool defaultValue = false )
        {
            if (topicNode != null && topicNode.Attribute(topicProp) != null )
            {
                return Convert.ToBoolean( topicNode.Attribute( topicProp )?.Value?.Trim() );
            }

            return defaultValue;
        }

        /// <summary>
        /// This method is used to deserialize the json for measurements.
        /// </summary>
        public static List<T> DeserializeJson<T>( string path )
            where T : Document
        {
            // A missing directory gives an empty list. Otherwise every top-level file, whatever
            // its extension, is read as a JSON array of T and the arrays are joined in the order
            // Directory.GetFiles returns them.
            var jsonString = new List<T>();
            if ( !Directory.Exists( path ) )
            {
                return jsonString;
            }

            var files = Directory.GetFiles( path );

            foreach ( var file in files )
            {
                jsonString.AddRange( JsonConvert.DeserializeObject<List<T>>( File.ReadAllText( file ) ) );
            }

            return jsonString;
        }

        /// <summary>
        /// Marks the removed files lying in the document output folder as documents to be deleted.
        /// </summary>
        private List<T> MarkRemovedFiles<T>( List<Url> removedFiles )
            where T : Document, new()
        {
            // Creates a deletion marker for each removed URL under T's output folder and ignores
            // URLs elsewhere. The file is not required to exist or to appear in an info map.
            var output = new List<T>();
            if ( removedFiles.Count > 0 )
            {
                var docOutputUrl = GetDocumentOutputFolder<T>();
                foreach ( var removed in removedFiles )
                {
                    // To be removed, Delete = true, we need Path and HashId
                    if ( docOutputUrl.IsPrefixOf( removed ) )
                    {
                        var relativeUrl = removed.ToRelative( docOutputUrl );
                        AddRemovedDocument( relativeUrl, output );
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// The same list goes to both passes; each pass keeps only the URLs under its own output
        /// folder.
        /// </summary>
        private SerializedContent MarkRemovedFiles( List<Url> files )
        {
            return new SerializedContent
                   {
                                   Topics        = MarkRemovedFiles<Topic>( files ),
                                   MicroContents = MarkRemovedFiles<MicroContent>( files )
                               };
        }

        /// <summary>
        /// The marker carries only HashId, Path and Delete = true. Its Path is the file-system form
        /// of the relative URL, unlike extracted records, which use the normalized plain form.
        /// </summary>
        private void AddRemovedDocument<T>( Url contentPath, List<T> removedList )
            where T : Document, new()
        {
            var doc   = new T();
            doc.HashId = ElasticHelpers.GenerateHashId( contentPath.ToFileSystemPath() );
            doc.Path   = contentPath.ToFileSystemPath();
            doc.Delete = true;
            // Make sure we don't add duplicates
            if ( !removedList.Contains( doc ) )
            {
                removedList.Add( doc );
            }
        }

        /// <summary>
        /// A missing file gives an empty map. Nodes without a Link attribute are ignored, and when
        /// two nodes share a Link, the first one in document order is kept.
        /// </summary>
        public Dictionary<Url, XElement> GetTopicNodes( string path, string xPath )
        {
            var topicNodes = new Dictionary<Url, XElement>();
            if ( !File.Exists( path ) )
            {
                return topicNodes;
            }

            var topicNodesFile = new List<XElement>( XDocument.Load( path ).XPathSelectElements( xPath ) );

            //search for pagerank.
            foreach ( var xel in topicNodesFile )
            {
                var topicLink = xel.Attribute( "Link" )?.Value;
                if ( topicLink != null )
                {
                    var key = new Url( topicLink );
                    if ( !topicNodes.ContainsKey( key ) )
                    {
                        topicNodes.Add( key, xel );
                    }
                }
            }

            return topicNodes;
        }

        /// <summary>
        /// Only URLs that resolve to a topic in TopicNodes get their own node; anything else gets
        /// the default rank of 1.
        /// </summary>
        public double GetPageRank( string fullPath )
        {
            XElement node = null;
            var      url  = new Url( fullPath );
            if ( IsTopic( url ) )
            {
                var documentUrl = url.ToRelative( GetDocumentOutputFolder<Topic>() );
                TopicNodes?.TryGetValue( documentUrl, out node );
            }

            return GetPageRank( node );
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Number, so "1,234.5" reads as 1234.5.
        /// A missing node, a missing attribute or text that cannot be parsed gives 1.
        /// </summary>
        public double GetPageRank( XElement topicNode )
        {
            const double defaultPageRank = 1;
            if ( topicNode == null || !double.TryParse( topicNode.Attribute( "PageRank" )?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var pageRank ) )
            {
                return defaultPageRank;
            }

            return pageRank;
        }

        /// <summary>
        /// Both lists start empty, so extraction can add to them without null checks.
        /// </summary>
        private class SerializedContent
        {
            public SerializedContent()
            {
                Topics        = new List<Topic>();
                MicroContents = new List<MicroContent>();
            }

            public List<Topic> Topics { get; set; }
            public List<MicroContent> MicroContents { get; set; }
        }
    }
}
