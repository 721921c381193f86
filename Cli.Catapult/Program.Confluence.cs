using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultConfluenceImportKit.Models;
using TELTATRO.CatapultConfluenceImportUserInterfaceKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace Cli.Catapult
{
    /// <summary>
    /// Confluence import (027's importer run by 039's controller), as the Confluence wizard does
    /// it: the login page connects (Cloud first, then Server) and lists the spaces, the workspace
    /// page reads the space's page tree and picks the pages, and Finish runs the import through
    /// 039's controller wrapper without dialogs (a command-line build).
    /// </summary>
    public partial class Program
    {
        private void AddConfluenceCommands()
        {
            _commands.Add(new Command("import confluence", "import confluence <server> <space> --user <user> --password <password> (--project <project-file> [--new] | --list) [Pages=<id>,...] [Key=Value ...]",
                S.Get(1000, "Imports a Confluence space's pages (all, or Pages=) into a project, or into a new one with --new; a saved import file in place of <server> <space> re-imports it; --list shows the spaces and the space's page tree instead."), ImportConfluenceAsync));
        }

        private async Task<int> ImportConfluenceAsync(string[] args, CancellationToken cancellationToken)
        {
            var options = new Dictionary<string, string> { ["--project"] = null, ["--user"] = null, ["--password"] = null };
            var settings = new List<KeyValuePair<string, string>>();
            var positional = ParseArguments(args, options, settings, "--new", "--list");
            string projectFile = options["--project"], user = options["--user"], password = options["--password"], pages = null;
            bool newProject = options.ContainsKey("--new"), list = options.ContainsKey("--list");
            bool reimport = positional.Count == 1 && new Url(positional[0]).HasExtensionIn(CatapultImportConfluenceFile.Extension);
            if ((positional.Count != 2 && !reimport) || (projectFile == null && !list))
                throw new CommandException(S.Get(1001, "Usage: catapult import confluence <server> <space> --user <user> --password <password> (--project <project-file> [--new] | --list) [Pages=<id>,...] [Key=Value ...]"));
            var project = ImportProject(projectFile ?? ".", newProject && !list, !newProject && !list, S.Get(1002, "No project at {0} (use --new to create it)."));

            // A saved import file brings its server, space, pages and settings (and the password
            // kept for it); otherwise the server is the user's input, https unless it names a scheme.
            var importFile = new CatapultImportConfluenceFile();
            if (reimport)
                importFile.Load(new Url(Path.GetFullPath(positional[0])));
            else
            {
                importFile.Server = new Url(positional[0].Contains("://") ? positional[0] : "https://" + positional[0]);
                importFile.SelectedSpace = positional[1];
            }
            importFile.Username = user ?? importFile.Username;
            importFile.Password = password ?? importFile.Password;
            foreach (var setting in settings)
            {
                if (setting.Key == "Pages")
                    pages = setting.Value;
                else if (!importFile.TrySetSetting(setting.Key, ImportSettingValue(importFile, setting)))
                    throw new CommandException(string.Format(S.Get(1003, "The import has no setting '{0}' that takes '{1}'."), setting.Key, setting.Value));
            }

            // The login and workspace pages (ConfluenceImporterViewModel.TryLoadSpacesAsync and
            // ContentSelector), with the errors the login page's rules show.
            var propertyBag = new PropertyBag();
            using (var client = await ConfluenceClient.TryConnect(importFile.Server, importFile.Username, importFile.Password))
            {
                if (client?.HasConnection != true)
                {
                    var response = client?.ExecContext.LastException as ConfluenceClientResponseException;
                    Console.Error.WriteLine(response?.Response.StatusCode == HttpStatusCode.Unauthorized ? TELTATRO.CatapultConfluenceImportUserInterfaceKit.SharedStrings.InvalidCredentials : S.Get(1004, "Unable to reach server."));
                    return 1;
                }
                var spaces = (await client.TryGetSpacesAsync()).Results;
                if (list)
                {
                    foreach (var item in spaces)
                        Console.WriteLine(item.Key + "\t" + item.Name);
                    Console.WriteLine();
                }
                Space space = spaces.FirstOrDefault(s => s.Key == importFile.SelectedSpace);
                if (space == null)
                    throw new CommandException(string.Format(S.Get(1005, "The server has no space '{0}'."), importFile.SelectedSpace));
                if (list)
                {
                    WriteTree((await client.TryGetExpandedPagesForSpaceAsync(space.Key)).Results, "");
                    return 0;
                }
                if (!reimport || pages != null)
                {
                    var tree = await client.TryGetExpandedPagesForSpaceAsync(space.Key);
                    var ids = pages?.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries) ?? PageIds(tree.Results).ToArray();
                    importFile.Files.Clear();
                    foreach (string id in ids)
                        importFile.Files.Add(client.GetPageUrl(space.Key, id).ToUrl());
                }
                propertyBag["SelectedSpace"] = space.Name ?? space.Key;
            }

            // The host's part; the editors are controls: the command's own context stays in charge
            // of the awaits.
            var context = SynchronizationContext.Current;
            PrepareImportHost(propertyBag, project, newProject);
            SynchronizationContext.SetSynchronizationContext(context);

            var execContext = new ExecContext();
            var wrapper = new UnattendedConfluenceImport(propertyBag, execContext, importFile, newProject);
            try
            {
                if (!await wrapper.DoImportAsync(newProject))
                {
                    Console.Error.WriteLine(S.Get(1006, "The import did not complete."));
                    return 1;
                }
            }
            finally
            {
                wrapper.CleanUp();
            }
            return PrintImported(S.Get(1007, "Imported {0} file(s) into {1}"), importFile, project, execContext);
        }

        /// <summary>
        /// The page tree as the wizard's workspace page shows it: each page's id and title, its
        /// children indented below it.
        /// </summary>
        private static void WriteTree(IEnumerable<Content> pages, string indent)
        {
            foreach (var page in pages)
            {
                Console.WriteLine(indent + page.ID + "\t" + page.Title);
                WriteTree(page.Children?.Page?.Results ?? Enumerable.Empty<Content>(), indent + "  ");
            }
        }

        /// <summary>
        /// The ids of the pages of a page tree, each page before its children.
        /// </summary>
        private static IEnumerable<string> PageIds(IEnumerable<Content> pages)
        {
            foreach (var page in pages)
            {
                yield return page.ID;
                foreach (string id in PageIds(page.Children?.Page?.Results ?? Enumerable.Empty<Content>()))
                    yield return id;
            }
        }

        /// <summary>
        /// 039's controller wrapper with a controller that shows no dialog.
        /// </summary>
        private class UnattendedConfluenceImport : ConfluenceImporterControllerWrapper
        {
            public UnattendedConfluenceImport(PropertyBag propertyBag, ExecContext execContext, CatapultImportConfluenceFile importFile, bool isNewProject)
                : base(propertyBag, execContext, importFile, isNewProject)
            {
            }

            protected override IImporterController CreateImporterController(ExecContext execContext)
            {
                var controller = (ConfluenceImporterController)base.CreateImporterController(execContext);
                controller.RunWithoutUI = true;
                return controller;
            }
        }
    }
}
