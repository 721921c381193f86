/*
 * Exposes two commands. "export" turns its flags into an ExportProjectOptions and loads the
 * project. It sorts any listed files into content or project selections and runs
 * ExportProjectController with a zip package creator, then prints where the result landed.
 * "search-index" collects the HTML files of an output folder, leaving out those under the out
 * folder. It adds each one to a JsonIndexDatabase as a topic or as micro content, saves the
 * database whole or in chunks, and lists the files written. Bad arguments throw CommandException
 * with the usage text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectExporterKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.IndexingBaseKit;

namespace Cli.Catapult
{
    /// <summary>
    /// Export Project (024) as the host's Export Project dialog runs it, and the browser search
    /// database of a target's output (014) as the HTML5 build writes it.
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// Maps each --type word to the value put in options.DestinationType. Keys use the default
        /// case-sensitive comparer, so "All" fails the check at the end of parsing and gets the
        /// usage message.
        /// </summary>
        private static readonly Dictionary<string, ExportProjectType> ExportTypes = new Dictionary<string, ExportProjectType>
        {
            ["all"] = ExportProjectType.ExportAllProjectFiles,
            ["condition"] = ExportProjectType.ResultFromConditionTags,
            ["filetag"] = ExportProjectType.ResultFromFileTags,
            ["target"] = ExportProjectType.ResultFromTarget,
            ["manual"] = ExportProjectType.ResultFromManualSelection
        };

        /// <summary>
        /// Maps each --output word to options.ExportType. "ar" also changes the package extension
        /// and makes the printed result come from the package creator.
        /// </summary>
        private static readonly Dictionary<string, ExportOutputType> ExportOutputs = new Dictionary<string, ExportOutputType>
        {
            ["folder"] = ExportOutputType.Folder,
            ["package"] = ExportOutputType.Package,
            ["template"] = ExportOutputType.Template,
            ["ar"] = ExportOutputType.FolderNWTargetFolder
        };

        private void AddExportCommands()
        {
            _commands.Add(new Command("export", "export <project-file> <destination> --type all|condition|filetag|target|manual [--expression E] [--target T] [--files F...] [--output folder|package|template|ar] [--name N] [--flatten-snippets] [--flatten-variables]",
                S.Get(1200, "Exports a project (all files, or what an expression, a target or a selection keeps) into a new project folder, package or template."), ExportAsync));
            _commands.Add(new Command("search-index", "search-index <target-output-folder> <out> [--chunk-size N]",
                S.Get(1201, "Writes the browser search database (chunked define({...}) files) of a target's output."), SearchIndexAsync));
        }

        private Task<int> ExportAsync(string[] args, CancellationToken cancellationToken)
        {
            var usage = S.Get(1202, "Usage: catapult export <project-file> <destination> --type all|condition|filetag|target|manual [--expression E] [--target T] [--files F...] [--output folder|package|template|ar] [--name N] [--flatten-snippets] [--flatten-variables]");
            var positional = new List<string>();
            var files = new List<string>();
            string type = "all", output = "folder", expression = null, target = null, name = null;
            bool snippets = false, variables = false;
            // A valued option takes the next argument only when one exists. A trailing "--type"
            // with no value therefore lands among the positionals, and the count check then
            // rejects the command.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--type" && i + 1 < args.Length)
                    type = args[++i];
                else if (args[i] == "--output" && i + 1 < args.Length)
                    output = args[++i];
                else if (args[i] == "--expression" && i + 1 < args.Length)
                    expression = args[++i];
                else if (args[i] == "--target" && i + 1 < args.Length)
                    target = args[++i];
                else if (args[i] == "--name" && i + 1 < args.Length)
                    name = args[++i];
                else if (args[i] == "--flatten-snippets")
                    snippets = true;
                else if (args[i] == "--flatten-variables")
                    variables = true;
                else if (args[i] == "--files")
                {
                    // --files takes every following argument up to the next one that starts with
                    // "--". With "export p.flprj --files a.htm b.htm out", "out" becomes a file,
                    // only one positional remains, and the usage error follows.
                    while (i + 1 < args.Length && !args[i + 1].StartsWith("--"))
                        files.Add(args[++i]);
                }
                else
                    positional.Add(args[i]);
            }
            // Validation waits until the loop ends, so unknown words and valueless options are
            // counted as positionals and fail here.
            if (positional.Count != 2 || !ExportTypes.ContainsKey(type) || !ExportOutputs.ContainsKey(output))
                throw new CommandException(usage);

            var projectUrl = new Url(Path.GetFullPath(positional[0]));
            if (!projectUrl.DoesFileExist())
                throw new CommandException(string.Format(S.Get(1203, "No project at {0}."), projectUrl.ToFileSystemPath()));
            string destination = Path.GetFullPath(positional[1]);
            // The default name is the project file's name without extension. The same name also
            // serves as the template's name and description below.
            name = name ?? projectUrl.NameWithoutExtension;

            // The dialog's part: its settings as options, the project it was opened on, and the
            // package writer the host hands the exporter (a zip of the exported project).
            var options = new ExportProjectOptions
            {
                DestinationType = ExportTypes[type],
                ExportType = ExportOutputs[output],
                DestinationPath = destination,
                DestinationName = name,
                TargetPath = target,
                TargetConvertSnippets = snippets,
                TargetConvertVariables = variables,
                TemplateName = name,
                TemplateDescription = name,
                TemplatesFolder = new Url(destination.TrimEnd('/') + "/")
            };
            // --expression is applied only for the two tag-based types and is ignored by the
            // others.
            if (options.DestinationType == ExportProjectType.ResultFromConditionTags)
                options.ConditionTagExpression = expression;
            else if (options.DestinationType == ExportProjectType.ResultFromFileTags)
                options.FileTagExpression = expression;

            var project = new CatapultProject();
            project.Load(projectUrl);
            foreach (string file in files)
            {
                // A relative --files path resolves against the project's base folder, not the
                // working folder. A file under the project's content folder goes to the content
                // selection, and any other file goes to the project selection.
                var url = Path.IsPathRooted(file) ? new Url(file) : project.BaseUrl.AddFile(file).ToUrl();
                (project.ContentFolder.ToUrl().IsPrefixOf(url) ? options.SelectedContentFiles : options.SelectedProjectFiles).Add(url);
            }

            var packageCreator = new ZipFilePackageCreator(output == "ar" ? "arp" : "flprjzip");
            var execContext = new ExecContext();
            bool done;
            // The project stays open through the export and is disposed right after it. The
            // callback points the zip creator at the exported project's folder, so the package is
            // built from what the export produced.
            using (project)
            {
                done = ExportProjectController.ProcessExportProjectOptions(options, project, null, packageCreator,
                    (exported, creator) => ((ZipFilePackageCreator)creator).SourceFolder = exported.SourceUrl.ToFolder(), execContext);
            }
            if (!done)
            {
                Console.Error.WriteLine(S.Get(1204, "The export did not complete."));
                return Task.FromResult(1);
            }
            // Picks the path to print. For package and ar it is the creator's target, which prints
            // blank when TargetUrl is null. For template it is the options' template folder. For
            // folder it is destination/name, for example /tmp/out with name Guide gives
            // /tmp/out/Guide.
            string result = output == "package" || output == "ar" ? packageCreator.TargetUrl?.ToFileSystemPath()
                : output == "template" ? options.GetTemplateFolder().ToFileSystemPath()
                : Path.Combine(destination, name);
            Console.WriteLine(string.Format(S.Get(1205, "Exported {0} to {1}"), projectUrl.ToFileSystemPath(), result));
            return Task.FromResult(0);
        }

        /// <summary>
        /// The search database of an output folder as the HTML5 build hands it to 014: the topics
        /// (files under a MicroContent folder are micro content) read into the database, the
        /// addresses relative to the output's Content folder (or the output folder), the master
        /// file Search.js in the out folder.
        /// </summary>
        private Task<int> SearchIndexAsync(string[] args, CancellationToken cancellationToken)
        {
            // -1 means an unchunked save. When the value does not parse, TryParse leaves chunkSize
            // at 0, and "--chunk-size" and its word both become positionals, so the count check
            // fails.
            int chunkSize = -1;
            var positional = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--chunk-size" && i + 1 < args.Length && int.TryParse(args[i + 1], out chunkSize))
                    i++;
                else
                    positional.Add(args[i]);
            }
            if (positional.Count != 2)
                throw new CommandException(S.Get(1206, "Usage: catapult search-index <target-output-folder> <out> [--chunk-size N]"));
            // A single trailing slash is ensured so each Url is handled as a folder. The trim
            // stops a path that already ends in "/" from getting a second one.
            var outputFolder = new Url(Path.GetFullPath(positional[0]).TrimEnd('/') + "/");
            var outFolder = new Url(Path.GetFullPath(positional[1]).TrimEnd('/') + "/");
            if (!outputFolder.DoesDirectoryExist())
                throw new CommandException(string.Format(S.Get(1207, "No output folder at {0}."), outputFolder.ToFileSystemPath()));
            // Creates the out folder when missing and leaves an existing one as it is.
            Directory.CreateDirectory(outFolder.ToFileSystemPath());

            // Topic addresses are relative to Content/ when the output has that folder, and to the
            // output folder otherwise.
            var contentFolder = outputFolder.AddFolder("Content");
            var database = new JsonIndexDatabase
            {
                DatabaseUrl = outFolder.AddFile("Search.js"),
                RootUrl = contentFolder.DoesDirectoryExist() ? contentFolder : outputFolder,
                MicroContentCssUrl = outFolder.AddFolder("MicroContent")
            };
            // HTML files under the out folder are skipped, so an out folder placed inside the
            // output does not index its own files. Ordinal sorting makes the order of AddFile
            // calls independent of how the file system enumerates files.
            var topics = FileSystem.Shared.CollectFiles(outputFolder, "*.htm;*.html", FileTreeOperation.Recursive)
                .Where(file => !outFolder.IsPrefixOf(file)).OrderBy(file => file.ToString(), StringComparer.Ordinal).ToList();
            foreach (var topic in topics)
            {
                // The test is case-sensitive and looks for a whole path segment.
                // "Content/MicroContent/a.htm" is micro content, while "microcontent/a.htm" and
                // "MicroContentX/a.htm" are topics.
                bool microContent = topic.ToRelative(outputFolder).ToString().Split('/').Contains("MicroContent");
                database.AddFile(topic, microContent ? FileType.MicroContent : FileType.Topic);
            }
            UrlList written;
            // Only a positive chunk size chunks the save. With 0 or -1 the database is saved
            // whole, and ChunkFiles then gives the files that were written.
            if (chunkSize > 0)
                written = database.SaveChunked(chunkSize, false);
            else
            {
                database.Save(false);
                written = database.ChunkFiles;
            }
            // The count includes micro-content files as well as topics.
            Console.WriteLine(string.Format(S.Get(1208, "Indexed {0} file(s) into {1}:"), topics.Count, outFolder.ToFileSystemPath()));
            foreach (var file in written)
                Console.WriteLine("  " + file.GetFileNameAndExtension());
            return Task.FromResult(0);
        }
    }
}
